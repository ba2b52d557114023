/*
 * Scratch behaviour. testA(1, 2, 3) logs "test A 3" and passes its array wrapped as one element,
 * so testB logs "test B 1 System.Object[]".
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class AccountConflictTester : MonoBehaviour {

	public int days;

	private void OnEnable() {
		
	}

	private void testA(params object[] args) {
		Debug.Log("test A " + args.Length);
		testB(new object[] { args });
	}

	private void testB(params object[] args) {
		Debug.Log("test B " + args.Length + " " + args[0]);
	}
	
}
