using UnityEngine;

public class Conf {
    public static bool debug = false;
    public static string flurryApiKey = "flurry-api-key";

    public static bool IsDev() {
        return Debug.isDebugBuild;
    }

    public static string[] GetSkus() {
        return new string[] { "full_version" };
    }

    public static string GetRateAppId() {
        return "com.cubes.puzzle";
    }

    public static string GetBuildVersion() {
        return "1.0";
    }
}
