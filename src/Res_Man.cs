/*
 * Spawns pedestrians at points named point_man that its trigger meets more than 10 units away,
 * using the man array as occupancy slots.
 */
using UnityEngine;

public class Res_Man : MonoBehaviour {

	public int[] man;
	private int timer;
	public int botcount;
	private float lifeDistance = 10f;
	
	void Start () {
		lifeDistance = 10f;
		timer = 0;
		for (int i = 0; i<man.Length; i++) {
			man[i]=0;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.name == "point_man")
		{
			Vector3 dif;
			dif = other.transform.position-transform.position;
			float distance=dif.magnitude;

			if(distance>lifeDistance)
			{
		
		// Takes the first free slot, marks it 1 and passes its index to the new Ai_Man. When all
		// slots are taken, nothing spawns.
		for (int i = 0; i<man.Length; i++) {
			if(man[i]==0)
			{
				// The upper bound is excluded, so models 1 to 16 are drawn.
				int model = Random.Range(1,17);
				GameObject ai = (GameObject)Instantiate( Resources.Load("Man/Ai"+model, typeof(GameObject)));
				ai.name="ai_man";
				ai.transform.position=new Vector3(Random.Range(other.transform.position.x - 1, other.transform.position.x + 1),other.transform.position.y,Random.Range(other.transform.position.z - 1, other.transform.position.z + 1));
				ai.transform.eulerAngles=new Vector3(0, Random.Range(0f, 360f), 0);
				Ai_Man ai_Man = ai.GetComponent<Ai_Man>();
				ai_Man.res_Man = GetComponent<Res_Man>();
				ai_Man.i=i;
				man[i]=1;
				break;
			}
		}
			}
		}
	}
}
