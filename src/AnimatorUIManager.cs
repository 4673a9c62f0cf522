using TMPro;
using UnityEngine;

/// <summary>
/// Short messages over the game, such as the ad results.
/// </summary>
public class AnimatorUIManager : MonoBehaviour
{
    public TextMeshProUGUI toastText;
    public Animator toastAnimator;

    public void MostrarToast(string texto)
    {
        toastText.text = texto;
        toastAnimator.SetTrigger("Toast");
    }
}
