using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The talent choice on level-up. GameController turns the perk group on; the panel then offers up
/// to four talents, a tap on one shows it, and the select button applies it and closes the group.
/// </summary>
[RequireComponent(typeof(Animator))]
public class PerkSelectManager : MonoBehaviour
{
    // One icon per slot, 0 to 3; each slot's button calls MostrarPerk with its index.
    public Image[] imagenesPerks;
    public TextMeshProUGUI tituloText;
    public TextMeshProUGUI descripcionText;

    [HideInInspector]
    public bool eligiendoPerk;
    [HideInInspector]
    public bool perkSelectedTutorial;

    public event Action perkEnable;
    public event Action perkSelected;

    [HideInInspector]
    public Perk[] perksOfrecidos;
    private Perk perkElegido;
    private PerkController perkController;
    private GameController gameController;

    private void OnEnable()
    {
        perkController = FindObjectOfType<PerkController>();
        gameController = FindObjectOfType<GameController>();
        perksOfrecidos = perkController.Get4RandomsPerks();
        for (int i = 0; i < imagenesPerks.Length; i++)
        {
            // Slots Get4RandomsPerks leaves empty are hidden.
            imagenesPerks[i].gameObject.SetActive(perksOfrecidos[i] != null);
            if (perksOfrecidos[i] != null)
            {
                imagenesPerks[i].sprite = perksOfrecidos[i].imagen;
            }
        }
        perkElegido = null;
        tituloText.text = string.Empty;
        descripcionText.text = string.Empty;
        eligiendoPerk = true;
        perkEnable?.Invoke();
    }

    // Button of a talent slot.
    public void MostrarPerk(int posicion)
    {
        perkElegido = perksOfrecidos[posicion];
        tituloText.text = perkElegido.title;
        descripcionText.text = perkElegido.descripcion;
        perkSelectedTutorial = true;
        perkSelected?.Invoke();
    }

    // Select button: nothing happens until a talent has been tapped.
    public void SeleccionarPerk()
    {
        if (perkElegido == null)
        {
            return;
        }
        eligiendoPerk = false;
        perkController.ApplyPerk(perkElegido.idPerk);
        gameController.perkGroup.SetActive(false);
    }
}
