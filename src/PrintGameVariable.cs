/*
 * Pressing V logs the ORK string game variable whose name is in variableToPrint.
 */
using UnityEngine;
using ORKFramework;

public class PrintGameVariable : MonoBehaviour
{
	public string variableToPrint;

	string savedString;


	void Start()
	{

	}


	void Update()
	{
		if (Input.GetKeyDown(KeyCode.V))
		{
			savedString = ORK.Game.Variables.GetString(variableToPrint);
			Debug.Log(savedString);
		}
	}
}
