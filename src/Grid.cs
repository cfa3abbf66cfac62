/*
 * Row-major rectangular grid of columns × rows cells addressed by a single index, with neighbor
 * lookups that return INVALID (-1) past an edge. Example: with 4 columns, Index(4, 2, 1) = 9 and
 * Coord(4, 9) = [2, 1].
 */
using UnityEngine;
using System.Collections.Generic;
using System;

class Grid {

	public static readonly int INVALID = -1;

	public int columns = 1;
	public int rows = 1;

	public static int Index(int cols, int row, int col) {
		return row * cols + col;
	}

	public static int[] Coord(int cols, int index) {
		// Example: cols 4, index 9 gives row 9 / 4 = 2 and col 9 % 4 = 1.
		var row = (int) Mathf.Floor(index / cols);
		var col = index % cols;
		return new int[] {row, col};
	}

    public int GetCellAtDirection(int cellIndex, Direction dir) {
        if(dir == Direction.N) {
            return GetCellAtNorth(cellIndex);
        } else if(dir == Direction.E) {
            return GetCellAtEast(cellIndex);
        } else if(dir == Direction.S) {
            return GetCellAtSouth(cellIndex);
        } else if(dir == Direction.W) {
            return GetCellAtWest(cellIndex);
        }
        throw new ArgumentException("Invalid direction " + dir);
    }

    public int Size() {
    	return columns * rows;
    }

	protected int GetCellAtWest(int c) {
		// Cells in column 0 have no west neighbor.
		var col = c % columns;
		if(col == 0) {
			return INVALID;
		}
		return c - 1;
	}
	
	protected int GetCellAtSouth(int c) {
		// Stepping one row down adds columns; anything at or past Size() is off the bottom.
		var south = c + columns;
		if(south >= Size()) {
			return INVALID;
		}
		return south;
	}

	protected int GetCellAtEast(int c) {
		var east = c + 1;
		// A wrap to column 0 means c was in the last column; with 3 columns, c = 2 gives east = 3
		// and 3 % 3 == 0, so INVALID.
		if((east % columns) == 0) {
			return INVALID;
		}
		if(east >= Size()) {
			return INVALID;
		}
		return east;
	}

	protected int GetCellAtNorth(int c) {
		var north = c - columns;
		if(north < 0) {
			return INVALID;
		}
		return north;
	}

	/// <summary>
	/// Returns up to four indices in N, E, S, W order, fewer for cells on an edge.
	/// </summary>
	public int[] GetNeighbors(int index) {
		var neighbors = new List<int>();
		foreach(Direction d in Direction.values) {
			var cell = GetCellAtDirection(index, d);
			if(cell != INVALID) {
				neighbors.Add(cell);
			}
		}
		return neighbors.ToArray();
	}
}
