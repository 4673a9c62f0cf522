/*
 * Base for the skill card components. Subclasses override TriggerPower, hide their slot with
 * DesactivateCard while an effect runs, and later remove the slot with DestroyCard. They use
 * currentLevel to scale their numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardTemplate : MonoBehaviour
{
    [HideInInspector]
    public bool canTriggerPower = true;
    [HideInInspector]
    public int currentLevel = 1;


    public void SpecialAttackThrowed()
    {
        SpecialSkillController special = FindObjectOfType<SpecialSkillController>();
        special.SkillUsada();
    }

    public virtual void TriggerPower()
    {
        canTriggerPower = true;
    }

    /// <summary>
    /// The slot's counter and images are hidden only when the parent holds a TextMeshProUGUI.
    /// Without a parent nothing changes, not even canTriggerPower.
    /// </summary>
    public void DesactivateCard()
    {
        if (gameObject.transform.parent != null)
        {
            canTriggerPower = false;
            TextMeshProUGUI contador = gameObject.transform.parent.GetComponentInChildren<TextMeshProUGUI>();
            if (contador != null)
            {
                contador.enabled = false;
                Image[] images = gameObject.transform.parent.GetComponentsInChildren<Image>();
                foreach(Image image in images)
                {
                    image.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Destroying the parent also takes the card, its child, so the whole slot goes away.
    /// </summary>
    public void DestroyCard()
    {
        if (gameObject.transform.parent != null)
        {
            DestroyObject(gameObject.transform.parent.gameObject);
        }
        else
        {
            DestroyObject(gameObject);
        }
    }
}
