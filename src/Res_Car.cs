/*
 * Spawns and culls AI traffic around the object it sits on. When its trigger meets a point named
 * point_car more than 25 units away, it may create a car there that heads to one of that point's
 * next points. Every 51 physics ticks it destroys tagged cars more than 140 units away.
 */
using UnityEngine;

public class Res_Car : MonoBehaviour {

	public int[] car;
	public int timer;
	private int cop = 0;
	public Control control;
	public GameObject[] aicaars;
	public int maxaicars;
	private bool bCreate=false;
	private float lifeDistance = 20f;

	void Start () {
		cop = 0;
		lifeDistance = 25f;
		timer = 0;
		for (int i = 0; i<car.Length; i++) {
			car[i]=0;
		}
	}

	void FixedUpdate () {
		// timer counts FixedUpdate ticks, so the cleanup runs once every 51 ticks.
		if (timer>50) {
			timer=0;
			for(int i=0; i<aicaars.Length; i++){
				if(aicaars[i]!=null){
					if(Vector3.Distance(aicaars[i].transform.position, transform.position)>140){
						Destroy(aicaars[i]);
					}
				}
			}
			aicaars=null;
			aicaars = GameObject.FindGameObjectsWithTag("tagcar");
		}else
			timer+=1;

	}

	void OnTriggerEnter(Collider col){
		if(col.name=="point_car")
		if(Random.Range(0,4)==2)
		{
			Vector3 dif;
			dif = col.transform.position-transform.position;
			float distance=dif.magnitude;

			if(distance>lifeDistance)
			{
				aicaars=null;
				aicaars=GameObject.FindGameObjectsWithTag("tagcar");
				if(aicaars.Length < maxaicars)
				{
					bCreate=true;
					for (int i = 0; i<aicaars.Length; i++)
					{
						// A car already within 10 units of the point cancels the spawn; setting i
						// past the end exits the loop.
						if(Vector3.Distance(aicaars[i].transform.position,col.transform.position)<10){
							i=aicaars.Length+1;
							bCreate=false;
						}
					}
					if(bCreate==true)
					{
						// Models 1 to 13 are drawn and clamped to 11, so model 11 comes up 3 times
						// in 13.
						int model = Random.Range(1,14);
						if(model>11)
							model=11;
					GameObject car = (GameObject)Instantiate( Resources.Load("Car/Car_Ai"+model, typeof(GameObject)));
					car.name="Car_player1";
					car.transform.position=new Vector3(Random.Range(col.transform.position.x-0.5f, col.transform.position.x+0.5f),col.transform.position.y,Random.Range(col.transform.position.z-0.5f, col.transform.position.z+0.5f));
					car.transform.eulerAngles=new Vector3(0, Random.Range(0f, 360f), 0);
						var point_c = col.GetComponent<Point_car>();
						Ai_Car ai_Car = car.GetComponent<Ai_Car>();
						ai_Car.res_Car = GetComponent<Res_Car>();
						ai_Car.i = aicaars.Length;
				int rand = Random.Range(0,point_c.next.Length);
						ai_Car.target= new Vector3(point_c.next[rand].transform.position.x,transform.position.y,point_c.next[rand].transform.position.z);
					
				}

			}
		}
		}
	}
}
