using UnityEngine;

public class AIHandler : MonoBehaviour
{
}
