/*
 * MonoBehaviour whose Start and Update are empty and do nothing.
 */
using UnityEngine;

public class TestCompression : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
