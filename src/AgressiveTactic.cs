using UnityEngine;
using System.Collections.Generic;

public class AgressiveTactic : Tactic {
	public AgressiveTactic(string[] taunt) : base(taunt) {}

	/// <summary>
	/// Returns null when no card can capture, so the caller can try another tactic. Otherwise the
	/// first capturing move in hand-slot then empty-cell order.
	/// </summary>
	public override Move chooseMove() {
		List<Move> all_agressive_moves = findAllAgressive();
		if (all_agressive_moves.Count == 0) {
			return null;
		}
		displayTaunt(null);
		return all_agressive_moves[0];
	}
}
