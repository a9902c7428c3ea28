/*
 * Row and column pair with neighbour helpers. North and south step first_index by +1 and -1, and
 * east and west step second_index by +1 and -1. No bounds are checked, so a result can lie off the
 * board.
 */
using UnityEngine;

public class GridPosition {
	public int first_index;
	public int second_index;

	public GridPosition(int i, int j) {
		first_index = i;
		second_index = j;
	}

	public GridPosition getNorth() {
		return new GridPosition(first_index + 1, second_index);
	}

	public GridPosition getSouth() {
		return new GridPosition(first_index - 1, second_index);
	}

	public GridPosition getEast() {
		return new GridPosition(first_index, second_index + 1);
	}

	public GridPosition getWest() {
		return new GridPosition(first_index, second_index - 1);
	}
}
