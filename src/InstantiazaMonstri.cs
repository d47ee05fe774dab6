/*
 * Each Instantiaza call spawns the next listed object at the world origin, wrapping to the first.
 */
using UnityEngine;

public class InstantiazaMonstri : MonoBehaviour {


	[SerializeField]
	private Object[] obiect;
	int i;

	// Use this for initialization
	void Start () {
		i = 0;
	}

	public void Instantiaza(){
		Instantiate (obiect[i], new Vector3 (0, 0, 0), Quaternion.identity);
		i++;
		if (i == obiect.Length)
			i = 0;
	}

}
