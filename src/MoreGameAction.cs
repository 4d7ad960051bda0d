using UnityEngine;

public class MoreGameAction : MonoBehaviour
{
	// Set by the more-games panel while it shows; the other screens ignore their buttons meanwhile.
	public static bool ismoreGameShowing;
}
