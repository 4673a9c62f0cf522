/*
 * Marks a perk unlocked once the player's CloudOnce rank is at least rankUnlock, so rankUnlock 5
 * unlocks at rank 5. The check runs on OnEnable and again each time ComprobarDesbloqueo is called.
 */
using UnityEngine;
using CloudOnce;

[CreateAssetMenu(menuName = "ScriptableObjects/Perk")]
public class Perk : ScriptableObject {

    public int idPerk;
    public string title;
    public Sprite imagen;
    [TextArea(5, 10)]
    public string descripcion;
    public int rankUnlock;
    [HideInInspector]
    public bool desbloqueado;

    public void OnEnable()
    {
        ComprobarDesbloqueo();
    }

    public void ComprobarDesbloqueo()
    {
        if(rankUnlock > CloudVariables.rank)
        {
            desbloqueado = false;
        }
        else
        {
            desbloqueado = true;
        }
    }
}
