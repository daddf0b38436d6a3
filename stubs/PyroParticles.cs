// Stand-ins for the particle package's script classes (DigitalRuby.PyroParticles): empty scripts,
// named by the game's collision delegates; nothing calls their members.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	public class FireProjectileScript : MonoBehaviour {}
	public class MeteorSwarmScript : MonoBehaviour {}
}
