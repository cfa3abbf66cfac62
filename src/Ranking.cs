/*
 * Stores best-time rankings in Prefs as JSON, one list per board type, amount and size, with an
 * in-memory cache per key. Register adds a position to the cached list, sorts by ascending time,
 * writes the whole list back and returns the new entry's index. LoadRanking decodes a stored list
 * on first use and afterwards returns the cached List itself, so every caller shares the same
 * instance and sees later changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Ranking : MonoBehaviour {

    private static Ranking ins;
    
    /// <summary>
    /// Keyed by GetKey; the values are the same lists that GetRanking hands out.
    /// </summary>
    private Dictionary<string, List<Position>> cache = new Dictionary<string, List<Position>>();

    public static Ranking Get() {
        if(ins == null) {
            GameObject go = new GameObject(typeof(Ranking).Name);
            ins = go.AddComponent<Ranking>();
            DontDestroyOnLoad(go);
        }
        return ins;
    }

    public int Register(Position pos) {
        string key = GetKey(pos.type, pos.amount, pos.size);
        // This is the cached list, so adding and sorting change it for every holder.
        List<Position> ranking = GetRanking(pos.type, pos.amount, pos.size);

        ranking.Add(pos);
        ranking.Sort(delegate(Position a, Position b) {
            // Time difference × 100, rounded: 12.34 vs 12.30 gives 4, so a sorts after b; times
            // closer than about 0.005 compare equal, and List.Sort may reorder equal entries.
            return Mathf.RoundToInt((a.time - b.time) * 100);
        });

        SaveRanking(key, ranking);

        // Found by reference; 0 is the best time, and the index counts the whole list, not only
        // the shown rows.
        return ranking.IndexOf(pos);
    }

    public bool HasFullGameScore(Board.Type type, Board.Amount amount, Board.Size size) {
        string key = GetKey(type, amount, size);
        // True only when the full flag is 1 and a stored ranking exists for the key.
        return Prefs.Get().GetInt("full." + key, 0) == 1 && Prefs.Get().Contains("ranking." + key);
    }
    
    public List<Position> GetRanking(Board.Type type, Board.Amount amount, Board.Size size) {
        return LoadRanking(GetKey(type, amount, size));
    }

    void SaveRanking(string key, List<Position> ranking) {
        if(Conf.debug) {
            print("SaveRanking " + key);
        }
        
        ArrayList positions = new ArrayList();
        foreach(Position pos in ranking) {
            Hashtable holder = new Hashtable();
            // Enums are stored by name.
            holder.Add("type", pos.type.ToString());
            holder.Add("amount", pos.amount.ToString());
            holder.Add("size", pos.size.ToString());
            holder.Add("hash", pos.hash);
            holder.Add("moves", pos.moves);
            holder.Add("time", pos.time);
            positions.Add(holder);
        }

        string json = JSON.JsonEncode(positions);
        Prefs.Get().SetString("ranking." + key, json);
        // The full flag is set once the app is full and is never cleared here.
        if(App.Get().IsFull()) {
            Prefs.Get().SetInt("full." + key, 1);
        }
        cache[key] = ranking;
    }

    List<Position> LoadRanking(string key) {
        if(!cache.ContainsKey(key)) {
            if(Conf.debug) {
                print("LoadRanking " + key);
            }
            
            List<Position> ranking = new List<Position>();
            string json = Prefs.Get().GetString("ranking." + key, "[]");
            // Missing data decodes from "[]" to an empty list.
            ArrayList positions = (ArrayList)JSON.JsonDecode(json);
            foreach(Hashtable holder in positions) {
                // Null entries are skipped.
                if(holder == null) {
                    continue;
                }
                Position pos = new Position();
                // Enum.Parse throws if a stored name no longer matches a member.
                pos.type = (Board.Type)Enum.Parse(typeof(Board.Type), holder["type"] as string);
                pos.amount = (Board.Amount)Enum.Parse(typeof(Board.Amount), holder["amount"] as string);
                pos.size = (Board.Size)Enum.Parse(typeof(Board.Size), holder["size"] as string);
                pos.hash = holder["hash"] as string;
                // Numbers are unboxed as double, so the decoder must return doubles for them.
                pos.time = (float)((double)holder["time"]);
                pos.moves = (int)((double)holder["moves"]);
                ranking.Add(pos);
            }
            cache[key] = ranking;
        }
        return cache[key];
    }

    string GetKey(Board.Type type, Board.Amount amount, Board.Size size) {
        // Type, amount and size names joined by dots; also used after the "ranking." and "full."
        // Prefs prefixes.
        return type.ToString() + "." + amount.ToString() + "." + size.ToString();
    }

    public class Position {
        public Board.Type type;
        public Board.Amount amount;
        public Board.Size size;
        public string hash;
        public int moves;
        public float time;
    }
}
