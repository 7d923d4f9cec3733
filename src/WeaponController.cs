/*
 * Holds a set of Weapon components and routes input to the current one. While isFire is set,
 * Update calls Fire every frame and each Weapon's canFire limits the real rate. For the player,
 * Update copies the arm rotation from armRotator. Awake loads each weapon's first magazine.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	public bool isBot;
	
	public Weapon[] weapons;
	public int defaultWeaponId;
	public Transform arm;
	public Transform armRotator;
	public int currentWeaponId;
	public bool isFire;
	public GameObject fireFlare;



	// Use this for initialization
	void Awake()
	{		
		for(int i = 0; i < weapons.Length; i++)
		{
			weapons[i].WeaponFix();
		}

	}
	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if(isFire)
		{
			Fire();
		}

		if (!isBot)
		{
			arm.rotation = armRotator.transform.rotation;
		
		}
	}
	
	public void SetFire(bool on)
	{
		isFire = on;
	}
	
	public void Fire()
	{
		weapons[currentWeaponId].Fire();
	}
	
	public void AimAt(Vector3 _v)
	{
		// Keeps only pitch and yaw from LookAt, so the arm never rolls.
		arm.LookAt(_v);
		
		float _x = arm.rotation.eulerAngles.x;
		float _y = arm.rotation.eulerAngles.y;
		
		arm.rotation = Quaternion.Euler(new Vector3(_x, _y, 0));
	}

	public void ChangeWeaponTo(int id)
	{
		// Exactly the weapon at id is shown; an id outside the array hides all weapons and leaves
		// currentWeaponId unchanged.
		for(int i = 0; i < weapons.Length; i++)
		{
			if(i == id)
			{
				weapons[i].SetActive(true);
				currentWeaponId = id;
			}
			else
			{
				weapons[i].SetActive(false);
			}
		}
	}
	
	public void ChangeWeaponToZERO() //кончились патроны 
	{
		for(int i = 0; i < weapons.Length; i++)
		{
				weapons[i].SetActive(false);
		}
	}
}
