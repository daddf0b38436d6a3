/*
 * Declares callback types for fire-projectile and meteor-swarm collisions, an interface for
 * objects that receive collision events, and minimum-maximum pairs of floats and integers that the
 * inspector can edit.
 */
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);
	public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);

	public interface ICollisionHandler
	{
		void HandleCollision (GameObject obj, Collision c);
	}

	[System.Serializable]
	public struct RangeOfFloats
	{
		public float Minimum;
		public float Maximum;
	}

	[System.Serializable]
	public struct RangeOfIntegers
	{
		public int Minimum;
		public int Maximum;
	}
}
