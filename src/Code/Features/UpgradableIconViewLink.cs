/*
 * View-model component holding the upgrade icon GameObject created for a cell.
 */
using Code.Features;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
	[ViewModel]
	public class UpgradableIconViewLink: IComponent
	{
		public GameObject View;
	}
}
