/*
 * Keeps the base sounds but plays no particles when the floor breaks.
 */
using UnityEngine;

    public class ItemEffect : FloorBreakEffect
    {
		public override void BrokenEffect() { }
	}
