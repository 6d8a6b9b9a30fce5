// Stand-in for the Kongregate game portal's statistics service, which is not reached from here:
// it keeps each stat it is given and prints a line for it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Kongregate : MonoBehaviour {
	public List<KeyValuePair<string, int>> stats = new List<KeyValuePair<string, int>>();

	public void SubmitStat(string statName, int value) {
		stats.Add(new KeyValuePair<string, int>(statName, value));
		Console.WriteLine("Kongregate stat " + statName + " " + value);
	}
}
