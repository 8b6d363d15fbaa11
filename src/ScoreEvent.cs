/*
 * Holds a scoreFa transform reference; its Unity callbacks are empty.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreEvent : MonoBehaviour
{
    public Transform scoreFa;
    private void Start()
    {
    }
    private void Update()
    {
    }

    private void OnEnable()
    {
    }
}
