/*
 * On Start, moves the object to one entry of positions, picked at random with equal chance.
 */
using UnityEngine;

public class UINumberRandomPosition : MonoBehaviour
{
    public Vector3[] positions;

    // Use this for initialization
    void Start()
    {
        int rand = Random.Range(0, positions.Length);
        transform.localPosition = positions[rand];
    }
}
