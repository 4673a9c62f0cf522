/*
 * Spawns a tornado at ground level under the skill start point and passes the card level to its
 * TornadoEffect when one is present. The card is removed right away, but the tornado is a separate
 * object and is not removed with it.
 */
using UnityEngine;
using UnityEngine.UI;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class Tornado : CardTemplate
{
    public GameObject tornadoiPrefab;
    public AudioClip soundFX;
    private Transform spawnTransform;

    SkillsFX skillsFX;

    private void Awake()
    {
        skillsFX = FindObjectOfType<SkillsFX>();
        spawnTransform = GameObject.FindGameObjectWithTag("SkillStartPoint").transform;
    }

    public override void TriggerPower()
    {
        base.TriggerPower();
        // y is forced to 0 so the tornado stands on the ground, while the start point's x and z
        // are kept.
        Vector3 posicion = new Vector3(spawnTransform.position.x, 0, spawnTransform.position.z);
        GameObject tornado = Instantiate(tornadoiPrefab, posicion, spawnTransform.rotation);
        TornadoEffect tornadoEffect = tornado.GetComponent<TornadoEffect>();
        if (tornadoEffect != null)
        {
            tornadoEffect.SetLevel(currentLevel);
        }
        if(skillsFX != null)
        {
            skillsFX.PlayClip(soundFX);
        }
        DestroyCard();
    }
}
