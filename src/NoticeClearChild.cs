using UnityEngine;

public class NoticeClearChild : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	void OnDisable()
	{
		// Destroy only takes effect at the end of the frame, so childCount stays fixed while this
		// loop runs.
		for(int i=0;i<this.transform.childCount;i++)
		{
			if(this.transform.GetChild(i))
			Destroy (this.transform.GetChild(i).gameObject);
		}
	}
}
