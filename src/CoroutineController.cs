/*
 * Persistent singleton component with no members; being a MonoBehaviour, it can run coroutines
 * that outlive scene loads.
 */
using UnityEngine;

public class CoroutineController:DDOLSingleton<CoroutineController>
{
}
