using UnityEngine;
using System.Collections.Generic;

public class AgressiveDefensiveTactic : Tactic {
	public AgressiveDefensiveTactic(string[] taunt) : base(taunt) {}

	/// <summary>
	/// Returns null when no card can capture, so the caller can try another tactic. Otherwise the
	/// capturing move that leaves the fewest weak sides exposed.
	/// </summary>
	public override Move chooseMove() {
		List<Move> all_agressive_moves = findAllAgressive();
		if (all_agressive_moves.Count == 0) {
			return null;
		}
		displayTaunt(null);
		return findMostDefensiveMove(all_agressive_moves);
	}
}
