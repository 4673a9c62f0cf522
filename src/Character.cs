/*
 * Character asset created from the editor menu, holding base stats: hit points, speed, shot speed,
 * bullet damage.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Character")]
public class Character : ScriptableObject {
    public int idCharacter;
    public string nombre;
    public int hpBase;
    public float speedBase;
    public float shotSpeed;
    public int bulletDamageBase;
}
