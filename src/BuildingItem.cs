/*
 * Building variant whose destroy hook does nothing, matching the base behaviour.
 */
using UnityEngine;


public class BuildingItem : Building
{
	protected override void BeforeDestroy()
	{
		
	}
}
