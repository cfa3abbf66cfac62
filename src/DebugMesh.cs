/*
 * Logs every UV coordinate of the attached MeshFilter's shared mesh, with its index, once at
 * Start.
 */
using UnityEngine;

public class DebugMesh : MonoBehaviour {
    
    // Use this for initialization
    void Start() {
        MeshFilter mf = GetComponent<MeshFilter>();
        Mesh mesh = mf.sharedMesh;

        Vector2[] uv = mesh.uv;
        for(int i = 0; i < uv.Length; i++) {
            Debug.Log(i + " " + uv[i]);
        }
    }
}
