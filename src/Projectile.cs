/*
 * Drives a bullet that flies straight ahead, damages what it hits, and then goes back to its pool
 * or is destroyed. Awake adds the global DEngine bonuses to the base stats, OnEnable arms a
 * four-second expiry, and Update moves the bullet forward each frame. A trigger hit on an Enemy or
 * an Obstacle leads to Destruir. Damage is worked out in HitDamage, where perks and the one-shot
 * flag change the final value.
 */
using UnityEngine;
using System.Collections;

public class Projectile : MonoBehaviour
{
	protected int  damage;
	public bool needVisionAtStart;
	public GameObject bloodEffect;
	private bool esBalaOneShot;
	[HideInInspector]
	public MissionController missionController;
	public BoxCollider boxCollider;
	public float speed = 1 ;
	public float CriticalChance = 1;
	public float CriticalDamage = 2;
	/// <summary>
	/// This is the parent captured in Awake; when it is set, it must carry a PoolObject that takes
	/// the bullet back.
	/// </summary>
	private GameObject poolParent;

	protected virtual void Awake()
	{
		if (transform.parent != null) {
			poolParent = transform.parent.gameObject;
		}

		// These bonuses are added once per object lifetime, so pooled bullets keep them across
		// reuses, but setDamage later replaces damage entirely.
		damage += DEngine.instance.BulletDamage;
		speed += DEngine.instance.BuleetSpeedTravel;
		CriticalDamage += DEngine.instance.CriticalDamage;
		CriticalChance += DEngine.instance.CriticalChance;
	}

	void OnEnable ()
	{
		// Runs on each use, so a bullet reused from its pool gets a new timer too.
		Invoke ("Destruir", 4);
	}

	protected virtual void Start ()
	{
		// Start runs only on the first enable, so a reused bullet does not wait the 0.35 seconds
		// again.
		if (needVisionAtStart) {
			boxCollider.enabled = false;
			StartCoroutine(ActivarBoxCollider());
		}
	}

	protected virtual void Update ()
	{
		float speedFactor = speed;
		if(PerkController.PERK_BULLET_SPEED_ACTIVE)
		{
			// With this perk, a speed of 10 becomes 17.5 units per second.
			speedFactor *= 1.75f;
		}
		transform.Translate (Vector3.forward * (speedFactor * Time.deltaTime));

	}

	public void PonerModoOneShot(){
		esBalaOneShot = true;
	}

	public void setVelocity(float velocity){
		this.speed = velocity;
	}
	public void setDamage(int _damage){
		if(PerkController.PERK_BULLET_IMPROVE_ACTIVE)
		{
			// Adds the amount that Util returns for 30 percent of the damage.
			_damage += Util.DevolverNumeroPorPorcentaje(_damage, 30);
		}
		this.damage = _damage;
	}	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Enemy")
		{
			if(missionController!=null){
				missionController.bulletsHited++;
			}
			Instantiate(bloodEffect,transform.position,transform.rotation);
			OnEnemyHit(other);
		}
		else if(other.tag == "Obstacle")
		{
			Destruir();
		}
	}

	public void Destruir()
	{
		// A bullet returned early keeps no pending expiry that could return it again once reused.
		CancelInvoke ("Destruir");
		if (poolParent != null) 
		{
			poolParent.GetComponent<PoolObject>().ReturnObject(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	//Comportamientoclase hija
	protected virtual void OnEnemyHit(Collider other)
	{
		// Subclasses can override OnEnemyHit; this base version deals the damage and then removes
		// the bullet.
		HitDamage (other);
		Destruir();
	}

	protected void HitDamage(Collider other){
		IDamageble iDamageble = other.GetComponent<IDamageble>();
		if(iDamageble!=null){
			// prob runs from 0.00 to 99.99, so CriticalChance acts as a percent: with a chance of
			// 1, any roll up to 1.00 is a crit.
			float prob = Random.Range(0,10000)/100f;
			float finalDamage = damage;
			if(PerkController.PERK_CRITICAL_LOVE_ACTIVE)
			{
				// This perk overwrites the field, so the 50 percent chance stays on this instance
				// afterwards.
				CriticalChance = 50;
			}
			if (prob <= CriticalChance) {

				if(!PerkController.PERK_WEAK_POINT_ACTIVE)
				{
					// With damage 10 and CriticalDamage 2, a crit deals 10 × 3.5 = 35, while the
					// weak point perk gives 30 instead.
					finalDamage*=1.5f+CriticalDamage;
				}
				else
				{
					finalDamage*=3;
				}
			}
			if (esBalaOneShot) {
				// A one-shot bullet replaces every value worked out above.
				finalDamage = 99999;
			}
			iDamageble.OnTakeDamage (finalDamage);
		}
	}
	
	IEnumerator ActivarBoxCollider ()
	{
		yield return new WaitForSeconds (0.35f);
		boxCollider.enabled = true;
	}
}
