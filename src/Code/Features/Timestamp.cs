/*
 * Stores three timing floats on a game entity, marked for Entitas generation and FullSerializer.
 */
using System;
using FullSerializer;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Code.Features
{
	[Serializable]
	[Game]
	[GameEvents]
	[fsObject("1")]
	public class Timestamp : IComponent
	{
		public float CreationTime;
		public float Offset;
		public float Time;
	}
}
