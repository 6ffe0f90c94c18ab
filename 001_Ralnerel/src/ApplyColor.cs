using UnityEngine;

public class ApplyColor : MonoBehaviour
{
}
