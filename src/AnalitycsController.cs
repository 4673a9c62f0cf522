/*
 * Sends Unity Analytics custom events for game starts, deaths by level, shown ads and tutorial
 * steps. Only the game-start event keeps state: a play counter stored through
 * EncryptedPlayerPrefs, read before the event is sent and incremented after it.
 */
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;

public class AnalitycsController : MonoBehaviour {

    public void NuevaPartida() {
		// Defaults to 1, so the first run reports TimesPlayed 1 and then stores 2.
		int timesPlayed = EncryptedPlayerPrefs.GetInt ("AnaliticaVecesJugado", 1);

		Analytics.CustomEvent ("Level Start", new Dictionary<string, object>{ 
			{"TimesPlayed", timesPlayed},

		});

		timesPlayed++;
		EncryptedPlayerPrefs.SetInt ("AnaliticaVecesJugado", timesPlayed);
		EncryptedPlayerPrefs.Save ();
	}

	public static void MuertoEnNivel(int nivel) {
		Analytics.CustomEvent ("Muerte Con Nivel", new Dictionary<string, object>{ 
			{"Nivel", nivel},
		});
	}

	public static void AnuncioVisto(AdsManager.AdType tipo) {

		string tipoFinal = tipo.ToString ();
		Analytics.CustomEvent ("Anuncio Mostrado", new Dictionary<string, object>{ 
			{"TipoAnuncio", tipoFinal},
		});
	}

	public void PasoTutorial(int paso) {

		Analytics.CustomEvent ("Tutorial", new Dictionary<string, object>{ 
			{"PasoTutorial", paso},
		});
	}
}
