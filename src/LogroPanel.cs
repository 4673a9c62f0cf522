using TMPro;
using UnityEngine;

/// <summary>
/// Shows one completed achievement tier and the money it paid. LogrosController shows its queue
/// here one by one and hides the panel when the queue is empty.
/// </summary>
public class LogroPanel : MonoBehaviour
{
    public TextMeshProUGUI tituloText;
    public TextMeshProUGUI descripcionText;
    public TextMeshProUGUI recompensaText;

    public void MostrarLogo(Logro logro)
    {
        gameObject.SetActive(true);
        tituloText.text = logro.title;
        descripcionText.text = logro.descripcion;
        // Logro has already paid this tier and left its amount in reward.
        recompensaText.text = logro.reward.ToString();
    }
}
