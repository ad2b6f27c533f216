/*
 * Holds the game's single current time value, serializable and set to zero at startup.
 */
using FullSerializer;
using System;
using Entitas;
using Entitas.CodeGenerator.Api;
using UnityEngine;


namespace Code.Features
{
	[Serializable][Game][Unique][fsObject("1")]
	public class CurrentTime : IComponent
	{
		public float Time;
	}
}
