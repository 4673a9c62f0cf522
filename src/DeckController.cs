/*
 * Deals skill cards into a five-slot hand from a pool chosen by game mode. Start builds a deck
 * holding two or three copies of each playable card, shuffles it and deals a full hand. After
 * that, Update deals one card into the first empty slot on a timer that perks and crazy mode
 * shorten. Cards are drawn in order from the shuffled deck, which is reshuffled when used up, and
 * each card object is built from CardPrefab with the card's own script object as its child.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DeckController : MonoBehaviour
{
    public float msBetweenCards = 1000;
    public GameObject CardPrefab;
    public GameObject barajaContent;

    private GameObject[] currentHand;
    private Card[] playableCards;
    private float nextTimeCard;
    private MissionController missionController;
    private List<Card> listaCartasJugables;
    private int contadorCartas;

    void Awake()
    {
        // SkillRechargeTime is subtracted in milliseconds, the same unit as msBetweenCards.
        msBetweenCards -= DEngine.instance.SkillRechargeTime;
        if (GameModeController.modoSeleccionado == GameModeController.MODO_CARD_PICKER)
        {
            playableCards = CardsSinlgeton.Instance.RecuperarCartasSeleccionadas();
        }
        else if (GameModeController.modoSeleccionado == GameModeController.MODO_NO_DEFENSE_SKILL)
        {
            playableCards = CardsSinlgeton.Instance.RecuperarCartasDesbloqueadasYNoDefensivas();
        }
        else
        {
            playableCards = CardsSinlgeton.Instance.RecuperarCartasDesbloqueadas();
        }
        missionController = FindObjectOfType<MissionController>();
    }

    // Start is called before the first frame update
    void Start()
    {
        listaCartasJugables = new List<Card>();
        // For example, four playable cards with one of them among the excluded ids give 2+3+3+3 =
        // 11 deck entries.
        foreach (var carta in playableCards)
        {
            listaCartasJugables.Add(carta);
            listaCartasJugables.Add(carta);
            //La ultima carta no tiene mucho sentido que le pongamos
            //mas de una vez que aparezca
            if(carta.idCard != 21 && carta.idCard != 24 && carta.idCard != 7 && carta.idCard != 6 && carta.idCard != 18 && carta.idCard != 25 && carta.idCard != 27)
            {
                listaCartasJugables.Add(carta);
            }
        }
        ReOrdenarLista();
        GetNewHand();
        nextTimeCard = Time.timeSinceLevelLoad + (msBetweenCards / 1000);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeSinceLevelLoad > nextTimeCard)
        {
            // The interval is worked out again on every deal: 1000 ms becomes 700 with the
            // more-cards perk, then 350 in crazy mode, which is 0.35 s.
            float msUntilNextCard = msBetweenCards;
            if (PerkController.PERK_MORE_CARDS_ACTIVE)
            {
                msUntilNextCard *= 0.7f;
            }

            if(GameModeController.modoSeleccionado == GameModeController.MODO_CRAZY)
            {
                msUntilNextCard /= 2;
            }
            nextTimeCard = Time.timeSinceLevelLoad + (msUntilNextCard / 1000);
            GetNewCard();
        }
    }

    public void ReOrdenarLista()
    {
        contadorCartas = 0;
        System.Random rng = new System.Random();
        listaCartasJugables = listaCartasJugables.OrderBy(a => rng.Next())
            .ToList();
    }

    public void GetNewCard()
    {
        // A slot counts as empty when its entry compares equal to null, which for Unity objects
        // also holds once the card is destroyed. With a full hand nothing is dealt, but the timer
        // has already been reset.
        for (int i = 0; i < currentHand.Length; i++)
        {
            if (currentHand[i] == null)
            {
                missionController.cartasUsadas += 1;
                currentHand[i] = GetRandomCard(i);
                // Slot index i fires the animator trigger named "1" to "5" for that position.
                currentHand[i].GetComponent<Animator>().SetTrigger((i + 1).ToString());
                currentHand[i].transform.SetParent(barajaContent.transform, false);
                break;
            }
        }
    }

    public void DestruirCarta()
    {

    }

    [ContextMenu("Nueva Mano")]
    private void GetNewHand()
    {
        GameObject[] newHand = new GameObject[5];
        List<int> indiceTarjetas = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            // Draws five distinct random indices into playableCards and retries a duplicate by
            // stepping i back. The index only names the card template, and the card itself still
            // comes from the shuffled deck.
            int randomIndex = Random.Range(0, playableCards.Length);
            if (!indiceTarjetas.Contains(randomIndex))
            {
                newHand[i] = GetRandomCard(i, randomIndex);
                newHand[i].GetComponent<Animator>().SetTrigger((i + 1).ToString());
                newHand[i].transform.SetParent(barajaContent.transform, false);
                indiceTarjetas.Add(randomIndex);
            }
            else
            {
                i--;
            }
        }
        currentHand = newHand;
    }

    private GameObject GetRandomCard(int position)
    {
        int randomIndex = Random.Range(0, playableCards.Length);
        return GetRandomCard(position, randomIndex);
    }

    private GameObject GetRandomCard(int position, int cardindex)
    {
        // Cards come from the deck in shuffled order. After the last entry the deck is reshuffled
        // and the counter starts again at 0, so an 11-entry deck reshuffles after its 11th draw.
        Card currentCard = listaCartasJugables[contadorCartas];
        contadorCartas++;
        if(listaCartasJugables.Count <= contadorCartas)
        {
            ReOrdenarLista();
        }

        GameObject gCard = Instantiate(CardPrefab, CardPrefab.transform.position, CardPrefab.transform.rotation);
        GameObject gCardTemplate = Instantiate(currentCard.cardScript, CardPrefab.transform.position, CardPrefab.transform.rotation);
        gCardTemplate.name = cardindex.ToString();
        gCardTemplate.transform.SetParent(gCard.transform, false);
        //We get and change elements of the card prefab to display the card data
        Image imagen = gCard.GetComponentsInChildren<Image>()[1];
        imagen.sprite = currentCard.imagen;
        TextMeshProUGUI titulo = gCard.GetComponentInChildren<TextMeshProUGUI>();
        titulo.text = currentCard.title;
        CardTemplate cT = gCardTemplate.GetComponent<CardTemplate>();
        cT.currentLevel = currentCard.currentLevel;

        //Card position and size
        RectTransform CardTransform = (RectTransform)gCard.transform;
        RectTransform BasePrefabTransform = (RectTransform)CardPrefab.transform;
        // Each slot is shifted 1250 units right of the prefab's offsets, so slot 2 sits 2500 units
        // further along.
        CardTransform.offsetMin = new Vector2(BasePrefabTransform.offsetMin.x + (1250 * position), BasePrefabTransform.offsetMin.y);
        CardTransform.offsetMax = new Vector2(BasePrefabTransform.offsetMax.x + (1250 * position), BasePrefabTransform.offsetMax.y);
        // The slot number is stored as both the tag and the name of the card object.
        gCard.tag = position.ToString();
        gCard.transform.name = position.ToString();

        return gCard;
    }
}
