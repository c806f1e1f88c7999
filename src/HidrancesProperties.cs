using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-wide holder for the obstacle list, reached through Instance once Awake has run.
/// </summary>
public class HidrancesProperties : MonoBehaviour 
{
    public static HidrancesProperties Instance { get; private set; }
    
    public List<Obstacle> obstacles;
    
    private void Awake()
    {
        Instance = this;    
    }
    
	// Use this for initialization
	void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}        
}
