/*
 * Asset holding the mission labels shown on the select buttons. New assets can be created from the
 * editor menu, and the twelve defaults apply when one is made with CreateInstance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Missões",menuName = "Missões")]
public class soNiveis : ScriptableObject {
	public string[] missoes = new string[12]{"1 - Mission [1000]",
											"2 - Mission [2000]",
											"3 - Mission [3000]",
											"4 - Mission [2500]",
											"5 - Mission [3000]",
											"6 - Mission [1500]",
											"7 - Mission [1000]",
											"8 - Mission [2000]",
											"9 - Mission [1000]",
											"10 - Mission [2000]",
											"11 - Mission [1000]",
											"12 - Mission [2000]"};
}
