// Replacement for the cross-platform input package (UnityStandardAssets.CrossPlatformInput): the
// virtual axes and buttons that the touch rig sets and the car reads, and the rig's component.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttons = new HashSet<string>();

		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static bool GetButton(string name) => buttons.Contains(name);
		public static void SetButtonDown(string name) => buttons.Add(name);
		public static void SetButtonUp(string name) => buttons.Remove(name);
	}

	/// <summary>The touch controls' root in a scene.</summary>
	public class MobileControlRig : MonoBehaviour {}
}
