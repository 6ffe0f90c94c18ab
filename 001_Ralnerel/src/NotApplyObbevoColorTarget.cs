/*
 * Empty marker component with no members; only its presence on a GameObject can be checked.
 */
using UnityEngine;

public class NotApplyObbevoColorTarget : MonoBehaviour {
}
