/*
 * Links a game or view-model entity to its Unity GameObject; excluded from FullSerializer
 * serialization.
 */
using Entitas;
using Entitas.CodeGenerator;
using FullSerializer;
using UnityEngine;

namespace Code.Features
{
	/**
	 * Generic unity view link
	 */
	[Game, ViewModel]
	[fsIgnore]
	[Render]
	public class View : IComponent
	{
		public GameObject Go;
	}
}
