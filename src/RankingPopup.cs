/*
 * Fills a grid with up to rankSize labels for the current game's ranking, and shows the empty
 * label only when there are no entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingPopup : UIPopup {
    public GameObject rankingLabelPrefab;
    public UIGrid rankingLabels;
    public GameObject emptyLabel;

    public int rankSize = 10;
    
	// Use this for initialization
    void Start() {
        // Removes existing children before adding new rows.
        Utils.CleanUp(rankingLabels.gameObject);

        Game game = Game.Get();
        List<Ranking.Position> ranking = Ranking.Get().GetRanking(game.type, game.amount, game.size);
        NGUITools.SetActive(emptyLabel, ranking.Count == 0);

        for (int i = 0; i < Mathf.Min(ranking.Count, rankSize); i++) {
            GameObject go = NGUITools.AddChild(rankingLabels.gameObject, rankingLabelPrefab.gameObject);
            // Two-digit names: rows 0 and 1 become "00_label" and "01_label".
            go.name = i.ToString("00") + "_label";
            UILabel label = go.GetComponentInChildren<UILabel>();
            // The RankingItem format gets the rank starting at 1, the time with one decimal, and
            // the move count.
            label.text = string.Format(Localization.instance.Get("RankingItem"), (i + 1), ranking[i].time.ToString("0.0"), ranking[i].moves);
        }

        // Lays out the rows added above.
        rankingLabels.Reposition();
    }
}
