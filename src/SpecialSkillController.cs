/*
 * Manages the special-skill meter. Kills add to a 0-to-1 fill shown on a slider, doubled while the
 * speed perk is active. When the fill reaches 1 the skill is marked ready, a sound plays and a UI
 * copy is built carrying the prefab of the selected character's special card. The bar stays frozen
 * until SkillUsada resets it and counts the use for missions.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpecialSkillController : MonoBehaviour {

    public Slider specialSkillSlider;
    public GameObject SpecialGameObject;
    public GameObject SpecialContainer;
    public AudioClip skillReady;


    public float fillAmountPerKill;
    private float fillAmount;
    private bool specialSkillReady;

    private int seleccionadoActualmente;

    private Card specialSkillCard;

    private MissionController missionController;
    private SkillsFX skillsFX;

    void Start() {
        skillsFX = FindObjectOfType<SkillsFX>();

        missionController = FindObjectOfType<MissionController>();
        fillAmount = 0;
        specialSkillReady = false;

        // The character id chosen earlier also serves as the idCard of its special skill card.
        seleccionadoActualmente = EncryptedPlayerPrefs.GetInt("SELECTPERSONAJE", 0);
        specialSkillCard = CardsSinlgeton.Instance.RecuperarHabilidadEspecial(seleccionadoActualmente);
        // Index 1 takes the second Image that the search returns.
        Image SpecialImageSprite = SpecialGameObject.GetComponentsInChildren<Image>()[1];
        TextMeshProUGUI SpecialImageText = SpecialGameObject.GetComponentInChildren<TextMeshProUGUI>();

        SpecialImageSprite.sprite = specialSkillCard.imagen;
        SpecialImageText.text = specialSkillCard.title;
    }

    void Update() {

    }


    [ContextMenu("ActivarSpecialSkill")]
    public void ActivarHabilidadEspecial() {
        skillsFX.PlayClip(skillReady);
        // Adding 1 keeps the fill at or above 1 while the skill is ready, including when it is
        // triggered from the context menu.
        fillAmount = fillAmount + 1;
        specialSkillReady = true;
        // Builds a copy of the template with the card's prefab as its child. Passing false keeps
        // their local transforms when reparenting into the container.
        GameObject SpecialGenerated = Instantiate(SpecialGameObject, SpecialGameObject.transform.position, SpecialGameObject.transform.rotation);
        GameObject SpecialSkillPrefab = Instantiate(specialSkillCard.cardScript, specialSkillCard.cardScript.transform.position, specialSkillCard.cardScript.transform.rotation);
        SpecialSkillPrefab.transform.SetParent(SpecialGenerated.transform, false);
        SpecialGenerated.transform.SetParent(SpecialContainer.transform, false);
    }

    public void AumentarBarraHabilidadEspecial() {
        AumentarBarraHabilidadEspecial(fillAmountPerKill);
    }

    /// <summary>
    /// Ignored while the skill is ready. For example, with fillAmountPerKill 0.1 the bar fills
    /// after 10 kills, or after 5 with the perk.
    /// </summary>
    public void AumentarBarraHabilidadEspecial(float amount) {
        if (!specialSkillReady) {
            if (PerkController.PERK_SPEED_SPECIAL_ATTACK_ACTIVE) {
                amount = amount * 2;
            }
            fillAmount = fillAmount + amount;
            specialSkillSlider.value = fillAmount;
            if (fillAmount >= 1) {
                ActivarHabilidadEspecial();
            }
        }
    }

    /// <summary>
    /// Resets the bar and the ready flag so kills count again, and increments the mission counter.
    /// </summary>
    public void SkillUsada() {
        missionController.cantidadUltimateSkillUsadas = missionController.cantidadUltimateSkillUsadas + 1;
        fillAmount = 0;
        specialSkillReady = false;
        specialSkillSlider.value = fillAmount;
    }
}
