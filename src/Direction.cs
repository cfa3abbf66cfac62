/*
 * Defines the four compass directions as fixed instances that are compared by reference, each with
 * a display label and an inverse.
 */
using UnityEngine;

class Direction {
    public static readonly Direction N = new Direction("North");
    public static readonly Direction E = new Direction("East");
    public static readonly Direction S = new Direction("South");
    public static readonly Direction W = new Direction("West");

    /// <summary>
    /// Grid.GetNeighbors walks this array, so N, E, S, W is the order in which neighbors are
    /// listed.
    /// </summary>
    public static readonly Direction[] values = { N, E, S, W };

    /// <summary>
    /// Any instance other than N, S or W falls through to W, which is the inverse of E.
    /// </summary>
    public Direction Invert() {
        if(this == N) {
            return S;
        } else if(this == S) {
            return N;
        } else if(this == W) {
            return E;
        }
        return W;
    }

    private string label = "undefined";

    private Direction(string label) {
        this.label = label;
    }

    public string GetLabel() {
        return label;
    }

    public override string ToString() {
        return label;
    }
}
