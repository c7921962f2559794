/*
 * Holds this picture's index into the saved unlock flags.
 */
using UnityEngine;

public class IllustImage : MonoBehaviour {

	public int illustno;
}
