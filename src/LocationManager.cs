using UnityEngine;

/// <summary>
/// The Start and Update hooks are empty, so attaching this component adds no behaviour.
/// </summary>
public class LocationManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
