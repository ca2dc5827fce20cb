/*
 * Defines a behaviour whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class NormalGameStartUIManager : MonoBehaviour
{

    void Start()
    {
	
    }
	
    void Update()
    {
	
    }
    
	

}
