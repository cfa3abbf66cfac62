/*
 * Shows the board's total time and move count, lists up to rankSize ranking entries for its type,
 * amount and size, draws the entry at index with a separate prefab and plays the win sound. When
 * the popup closes, it sends OnFinish to Game.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinnerPopup : UIPopup {
    public UILabel scoreLabel;

    public GameObject rankingLabelPrefab;
    public GameObject currentRankingLabelPrefab;
    public UIGrid rankingLabels;

    public Audio audioWin;

    public int rankSize = 10;

    /// <summary>
    /// The default of -1 matches no row, so nothing is highlighted unless index is set before
    /// Start.
    /// </summary>
    public int index = -1;
    
    // Use this for initialization
    void Start() {
        float time = Board.instance.GetTotalTime();
        scoreLabel.text = string.Format(Localization.instance.Get("TotalTime"), time.ToString("0.0"), Board.instance.movements);

        Utils.CleanUp(rankingLabels.gameObject);

        Board board = Board.instance;
        List<Ranking.Position> ranking = Ranking.Get().GetRanking(board.type, board.amount, board.size);

        for (int i = 0; i < Mathf.Min(ranking.Count, rankSize); i++) {
            GameObject go;
            // Only the row equal to index uses the highlight prefab.
            if (i == index) {
                go = NGUITools.AddChild(rankingLabels.gameObject, currentRankingLabelPrefab.gameObject);
            } else {
                go = NGUITools.AddChild(rankingLabels.gameObject, rankingLabelPrefab.gameObject);
            }
            go.name = i.ToString("00") + "_label";
            UILabel label = go.GetComponentInChildren<UILabel>();
            label.text = string.Format(Localization.instance.Get("RankingItem"), (i + 1), ranking[i].time.ToString("0.0"), ranking[i].moves);
        }

        rankingLabels.Reposition();

        AudioManager.Play(audioWin);
    }

    /// <summary>
    /// Matches the default callbackEvent, so UIPopupManager calls it here when callbackObject is
    /// unset.
    /// </summary>
    void OnPopupClosed() {
        Game.Get().SendMessage("OnFinish");
    }
}
