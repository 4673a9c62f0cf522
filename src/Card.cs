/*
 * Holds one skill card's shop data and mirrors its level and unlock flag into CloudOnce cloud
 * values, seeded from local EncryptedPlayerPrefs. OnEnable builds the cloud values, resolves the
 * unlock state, reads the local selection flag and then derives the price. The later methods rely
 * on those cloud fields already existing. Level and unlock changes write the cloud value and copy
 * it back into the public fields the shop reads.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Card")]
public class Card : ScriptableObject
{
    public int idCard;
    public string title;
    public Sprite imagen;
    [TextArea(5, 10)]
    public string descripcion;
    public bool disponibleSinCompra;
    public bool defensiveSkills;
    [HideInInspector]
    public bool desbloqueado;
    [HideInInspector]
    public int currentLevel;
    public int precioBase;
    [HideInInspector]
    public int precioReal;
    public string increaseByLevelText;
    public GameObject cardScript;

    CloudOnce.CloudPrefs.CloudInt currentLevelC;
    CloudOnce.CloudPrefs.CloudBool desbloqueadoC;
    bool seleccionada;


    public void OnEnable()
    {
        // Highest keeps the larger value in a sync, so the level never drops and an unlock (true)
        // is not lost. A missing local key starts the card at level 1 and locked.
        currentLevelC = new CloudOnce.CloudPrefs.CloudInt("SKILLLEVEL"+idCard, CloudOnce.PersistenceType.Highest, EncryptedPlayerPrefs.GetInt("SKILLLEVEL" + idCard, 1));
        desbloqueadoC = new CloudOnce.CloudPrefs.CloudBool("SKILLUNLOCKED" + idCard, CloudOnce.PersistenceType.Highest, EncryptedPlayerPrefs.GetBool("SKILLUNLOCKED" + idCard, false));
        currentLevel = currentLevelC.Value;
        desbloqueado = desbloqueadoC.Value;
        ComprobarDesbloqueo();
        ComprobarSeleccion();
        ActualizarNivelYPrecio();
    }

    /// <summary>
    /// Cards with disponibleSinCompra keep the desbloqueado true set by ComprobarDesbloqueo, so
    /// only purchasable cards take the cloud flag here.
    /// </summary>
    public void ActualizarCloudVariables()
    {
        currentLevel = currentLevelC.Value;
        if (!disponibleSinCompra)
        {
            desbloqueado = desbloqueadoC.Value;
        }
    }

    public void AumentarNivel()
    {
        currentLevelC.Value = currentLevelC.Value + 1;
        currentLevel = currentLevelC.Value;
    }

    public void Desbloquear()
    {
        desbloqueadoC.Value = true;
        desbloqueado = desbloqueadoC.Value;
    }

    /// <summary>
    /// An unlocked card prices its next upgrade by level, so level 3 costs 3500. A level outside 1
    /// to 4 leaves precioReal unchanged. A locked card shows precioBase.
    /// </summary>
    public void ActualizarNivelYPrecio()
    {
        currentLevel = currentLevelC.Value;
        if (desbloqueado)
        {
            switch (currentLevel)
            {
                case 1:
                    precioReal = 1000;
                    break;
                case 2:
                    precioReal = 2000;
                    break;
                case 3:
                    precioReal = 3500;
                    break;
                case 4:
                    precioReal = 5000;
                    break;

            }
        }
        else
        {
            precioReal = precioBase;
        }
    }

    public void ComprobarDesbloqueo()
    {
        if (!disponibleSinCompra)
        {
            desbloqueado = desbloqueadoC.Value;
        }
        else
        {
            desbloqueado = true;
        }
    }

    public void ComprobarSeleccion()
    {
        seleccionada = EncryptedPlayerPrefs.GetBool("SKILLSELECCIONADA" + idCard, false);
    }

    /// <summary>
    /// Only the in-memory flag changes here; nothing is written to EncryptedPlayerPrefs.
    /// </summary>
    public void SetSeleccion(bool seleccion)
    {
        seleccionada = seleccion;
    }

    public bool EstaSeleccionada()
    {
        return seleccionada;
    }
   
}
