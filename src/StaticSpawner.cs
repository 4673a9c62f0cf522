/*
 * Card power that places a mine on the ground at the skill start point, scales it by card level,
 * plays a sound and consumes the card. Awake must find both scene objects before TriggerPower
 * runs.
 */
using UnityEngine;

public class StaticSpawner : CardTemplate {

    public GameObject minePrefab;
    public int damage;
    public float perLevel;
    public AudioClip soundFX;

    private Transform spawnTransform;
    private SkillsFX skillsFX;
    public float explosionDistance = 1.5f;
    public float msUntilExplosion = 3000f;

    private void Awake() {
        skillsFX = FindObjectOfType<SkillsFX>();
        spawnTransform = GameObject.FindGameObjectWithTag("SkillStartPoint").transform;
    }

    public override void TriggerPower() {
        base.TriggerPower();
        // Y is zeroed so the mine rests at ground height.
        Vector3 spawnPos = new Vector3(spawnTransform.position.x, 0f, spawnTransform.position.z);
        GameObject mine = Instantiate(minePrefab, spawnPos, spawnTransform.rotation);
        ColliderDamage colliderScript = mine.GetComponent<ColliderDamage>();
        if (colliderScript != null) {
            // Example: perLevel 0.5 at level 3 gives 1.5.
            colliderScript.perLevel = perLevel * currentLevel;
        }
        skillsFX.PlayClip(soundFX);
        DestroyCard();
    }
      
}
