// The rules and branches the game's features rest on, related cases grouped.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Engine;
using CloudOnce;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each Fact and each InlineData row, so Mundo's setup and checks
/// wrap every case. Cases run one at a time, which matters because they set static fields such as
/// PerkController.NO_REVIVIR and CloudVariables.rank.
/// </summary>
public class RuleTests : Mundo
{
    // A 10 hit: easy mode halves it, then the damage-resist upgrade (level 1 = 1%), then thick skin (perk 14) x0.8.
    [Theory]
    [InlineData(GameModeController.MODO_NORMAL, false, 9.9f)]
    [InlineData(GameModeController.MODO_EASY, false, 4.95f)]
    [InlineData(GameModeController.MODO_NORMAL, true, 7.92f)]
    public void DamageTaken_ModeThenResistThenThickSkin(int modo, bool pielGruesa, float dano)
    {
        // Arena turns off the waves and the gun, so the single 10 hit below is the only change to
        // health. Worked: normal 10 x 0.99 = 9.9; easy 10 x 0.5 x 0.99 = 4.95; thick skin 10 x
        // 0.99 x 0.8 = 7.92.
        Arena(modo);
        if (pielGruesa)
            De<PerkController>().ApplyPerk(14);
        float antes = Jugador.health;
        Jugador.OnTakeDamage(10);
        Assert.Equal(dano, antes - Jugador.health, 3);
        // The hit is counted once in the mission counter.
        Assert.Equal(1, Cuentas.injuredTimes);
    }

    // An enemy that starts while no player is on the field stands idle.
    [Fact]
    public void Enemy_WithNoPlayerAtItsStart_Idles()
    {
        Arena();
        // The player is read through Jugador before it is hidden; FindObjectOfType skips inactive
        // objects, so the zombie's start finds no player.
        Jugador.gameObject.SetActive(false);
        EnemyIA zombie = Zombie(3, 0);
        // 0.2 s gives the zombie time to run its start and a few frames of its state machine.
        Esperar(0.2f);
        Assert.Equal(EnemyIA.Estado.Idle, zombie.currentEstado);
        Assert.False(zombie.navMeshAgent.enabled);
    }

    /// <summary>
    /// Perk 8 dodges some hits. Perk 36 blocks all damage but sometimes kills outright.
    /// </summary>
    [Fact]
    public void Evasion_SkipsAboutOneHitInSix_SemiGod_NoDamageButSometimesDeath()
    {
        Arena();
        PerkController perks = De<PerkController>();
        // Each of the 300 rounds starts at 100 health and deals 1. A round counts as landed only
        // if health dropped.
        perks.ApplyPerk(8);
        int heridas = 0;
        for (int i = 0; i < 300; i++)
        {
            Jugador.health = 100;
            Jugador.OnTakeDamage(1);
            heridas += Jugador.health < 100 ? 1 : 0;
        }
        // One in six of 300 is 50; the 30–70 band accepts that rate with room for random spread.
        Assert.InRange(300 - heridas, 30, 70);
        // Dodged hits are not counted, so the counter matches the landed hits exactly.
        Assert.Equal(heridas, Cuentas.injuredTimes);

        // Clearing the perks removes evasion, so it cannot hide what perk 36 does.
        perks.ReiniciarPerks();
        perks.ApplyPerk(36);
        Jugador.health = 100;
        int muertes = 0;
        for (int i = 0; i < 300; i++)
        {
            // 50 damage from 100 health would leave 50, yet health must stay at 100 every time.
            Jugador.OnTakeDamage(50);
            Assert.Equal(100, Jugador.health);
            muertes += Jugador.isDead ? 1 : 0;
            // isDead is cleared each round, so every round is judged on its own.
            Jugador.isDead = false;
        }
        // 8 to 35 deaths out of 300 is a rate of roughly 3 to 12 percent.
        Assert.InRange(muertes, 8, 35);
    }

    // The gun's bullets (13 for the first character + the damage upgrade's 2) on a zombie, made whole after each hit:
    // crits (chance 1% + the upgrade's 1%) deal 15 x (1.5 + 2 + the upgrade's 0.1); perks 22 critical love (50% chance),
    // 32 weak point (crits x3), 5 improved bullets (+30%, rounded down), 27 one shot.
    [Theory]
    [InlineData("", 15, 54, 0, 8)]
    [InlineData("22", 15, 54, 35, 65)]
    [InlineData("22,32", 15, 45, 35, 65)]
    [InlineData("5", 19, 68.4f, 0, 8)]
    [InlineData("27,22", 99999, 99999, 100, 100)]
    public void GunBullets_CritsPerksAndOneShot(string perks, float normal, float critico, int minCriticos, int maxCriticos)
    {
        // Jugar plus SinOleadas, not Arena, because here the gun must keep firing.
        Jugar();
        SinOleadas();
        // RemoveEmptyEntries turns the empty row into no perks at all.
        foreach (string p in perks.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            De<PerkController>().ApplyPerk(int.Parse(p));
        }
        EnemyIA zombie = Zombie(0, 3);
        var golpes = new List<float>();
        // Each hit's damage is recorded, then health is restored. The zombie never dies, and every
        // hit is measured from full health.
        zombie.OnDamageTaken += () =>
        {
            golpes.Add(zombie.startingHealth - zombie.health);
            zombie.health = zombie.startingHealth;
        };
        // The short wait lets the zombie start before it is pinned with dontMove.
        Esperar(0.05f);
        zombie.dontMove = true;
        // 30 ms between shots gets 100 hits well inside the 10 s limit.
        Gun.msBetweenShoots = 30;
        Hasta(() => golpes.Count >= 100, 10);
        // Worked: normal 13 + 2 = 15 and critical 15 x 3.6 = 54. Weak point gives 15 x 3 = 45.
        // Perk 5 gives 15 x 1.3 = 19.5, rounded down to 19, so a critical is 19 x 3.6 = 68.4.
        Assert.All(golpes, g => Assert.True(Math.Abs(g - normal) < 0.01f || Math.Abs(g - critico) < 0.01f, g + ""));
        // Only the first 100 hits are counted. With 2% crit chance, 0–8 are crits; with perk 22,
        // 35–65. With one shot, normal and critical are both 99999, so all 100 match.
        Assert.InRange(golpes.Take(100).Count(g => Math.Abs(g - critico) < 0.01f), minCriticos, maxCriticos);
    }

    // 10 experience from 1 on the bar: +40% (perk 21, rounded down), x2 (perk 26), x2 (mode 8), then the
    // exp-earned upgrade (level 1 = 1%) on the whole target.
    [Theory]
    [InlineData(GameModeController.MODO_NORMAL, false, false, 11 * 1.01f)]
    [InlineData(GameModeController.MODO_NORMAL, true, false, 15 * 1.01f)]
    [InlineData(GameModeController.MODO_NORMAL, false, true, 21 * 1.01f)]
    [InlineData(GameModeController.MODO_DOBLE_EXP, true, true, 57 * 1.01f)]
    public void ExperienceGained_PerksModeThenUpgrade(int modo, bool sabio, bool unMinutoMas, float barra)
    {
        // The bar starts at 1, so the targets are 1 + 10 = 11. Perk 21 gives 1 + 14 = 15, perk 26
        // gives 1 + 20 = 21, and both plus the mode give 1 + 10 x 1.4 x 2 x 2 = 57. Each target is
        // then multiplied by 1.01.
        Arena(modo);
        if (sabio)
            De<PerkController>().ApplyPerk(21);
        if (unMinutoMas)
            De<PerkController>().ApplyPerk(26);
        Juego.AumentarExperiencia(10);
        // 2.1 s lets the bar finish filling to its target before it is read.
        Esperar(2.1f);
        Assert.Equal(barra, Juego.expSlider.value, 3);
    }

    [Fact]
    public void LevelUp_TheRestOfTheExperienceCarriesOver()
    {
        Arena();
        // At 0.5 s the first fill is still running when the second grant arrives.
        Juego.AumentarExperiencia(100);
        Esperar(0.5f);
        Juego.AumentarExperiencia(50);
        Esperar(2.1f);
        // a grant during the fill adds to its target, and the upgrade's 1% is taken again on the whole
        Assert.Equal(((1 + 100) * 1.01f + 50) * 1.01f - 100, Juego.expSlider.value, 2);
    }

    // Seconds between spawns from the inspector's base: a 500 ms floor first, then perk 15 x1.2, crazy /2, easy x2.
    [Theory]
    [InlineData(400, GameModeController.MODO_NORMAL, false, 0.5f)]
    [InlineData(400, GameModeController.MODO_CRAZY, false, 0.25f)]
    [InlineData(400, GameModeController.MODO_EASY, false, 1)]
    [InlineData(400, GameModeController.MODO_NORMAL, true, 0.6f)]
    public void SpawnInterval_FloorThenPerkAndModeFactors(float msBase, int modo, bool menosEnemigos, float intervalo)
    {
        // Landing is skipped, so the base and the perk are set before the drop-in ends and
        // spawning begins.
        Jugar(modo, aterrizar: false);
        Enemigos.msBetweenSpawns = msBase;
        if (menosEnemigos)
            De<PerkController>().ApplyPerk(15);
        Hasta(() => Gun.shoot, 3);
        // The gun is silenced so no enemy dies. The enemy count then only rises, and each rise
        // marks a spawn.
        Gun.shoot = false;
        var momentos = new List<float>();
        // Frames run until five spawns are seen, and the level time of each rise is recorded.
        for (int vistos = 0; momentos.Count < 5; FrameLoop.RunFrame(Consola.Frame))
        {
            if (Enemigos.GetAllEnemies().Length > vistos)
            {
                vistos = Enemigos.GetAllEnemies().Length;
                momentos.Add(Time.timeSinceLevelLoad);
            }
        }
        // The first gap is not checked. Worked: 400 ms is raised to 500, giving 0.5 s; crazy 0.25;
        // easy 1; perk 0.5 x 1.2 = 0.6. A spawn is only noticed on a later frame, so the band is
        // wider above.
        for (int i = 2; i < momentos.Count; i++)
        {
            Assert.InRange(momentos[i] - momentos[i - 1], intervalo - 0.01f, intervalo + 0.07f);
        }
    }

    // 3000 points and 2 gold pickups give 400; easy mode x100/150, hard x200/150; then perk 7 x2, perk 4 +1000,
    // +500 per perk 41.
    [Theory]
    [InlineData(GameModeController.MODO_NORMAL, "", 400)]
    [InlineData(GameModeController.MODO_EASY, "", 266)]
    [InlineData(GameModeController.MODO_HARD, "", 533)]
    [InlineData(GameModeController.MODO_NORMAL, "7", 800)]
    [InlineData(GameModeController.MODO_NORMAL, "4", 1400)]
    [InlineData(GameModeController.MODO_NORMAL, "41,41", 1400)]
    [InlineData(GameModeController.MODO_EASY, "41,7,4", 266 * 2 + 1000 + 500)]
    public void ScoreToMoney_ByModeAndPerks(int modo, string perks, int dinero)
    {
        // Worked: easy 400 x 100 / 150 = 266.67, rounded down to 266, and hard gives 533. Perk 7
        // gives 800. Perk 4 gives 1400, and two perk 41s give 400 + 500 + 500 = 1400. Easy with
        // all three gives 266 x 2 + 1000 + 500 = 2032.
        Arena(modo);
        foreach (string p in perks.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            De<PerkController>().ApplyPerk(int.Parse(p));
        }
        ScoreController puntos = De<ScoreController>();
        puntos.totalScore = 3000;
        puntos.goldPowerUpsRecogidos = 2;
        puntos.DarDineroXPuntuacion();
        Assert.Equal(dinero, puntos.totalDinero);
        // The save folder starts empty, so the stored money equals this one payout.
        Assert.Equal(dinero, Dinero);
    }

    // "Kill 50 enemies": the target grows 4% of the base a rank (rounded down), the reward is base x rank/4 rounded up.
    [Theory]
    [InlineData(0, 50, 0)]
    [InlineData(1, 52, 1)]
    public void MissionTargetAndReward_ByRank_ProgressCappedAtTheTarget(int rank, int objetivo, int veces)
    {
        // The rank is set before activation, because the target and reward are worked out there.
        CloudVariables.rank = rank;
        Mission mision = MissionsSingleton.Instance.missions.Single(m => m.idMision == 3);
        mision.ActivarMission(2);
        // Worked: rank 1 gives 50 + 50 x 4% = 52 and a reward of 300 x ceil(1/4) = 300. Rank 0
        // gives 50 and a reward of 0.
        Assert.Equal(objetivo, mision.cantidadACompletar);
        Assert.Equal(300 * veces, mision.recompensa);
        Assert.Equal(50 * veces, mision.experienciaGanada);
        Assert.Equal("Kill " + objetivo + " enemies", mision.descriptionToShow);
        // 51 of 52 is not done. The next 5 overshoot, return true, and the stored progress stops
        // at the target.
        Assert.False(mision.AumentarCantidadCompletada(objetivo - 1));
        Assert.True(mision.AumentarCantidadCompletada(5));
        Assert.Equal(objetivo, mision.cantidadCompletada);
        Assert.Equal(objetivo, Leer("CloudOnce.MISIONCOMPLETADA3"));
    }

    [Fact]
    public void AchievementTiers_PayEachTier_CompletionIsStoredAsMinusOne_AndNeverPaysAgain()
    {
        Logro matar = DataSingleton.Instance.logros.Single(l => l.idLogro == 0);
        Logro combo = DataSingleton.Instance.logros.Single(l => l.idLogro == 7);
        // 99 kills reach no tier, but the progress is saved.
        Assert.False(matar.AumentarCantidadConseguida(99));
        Assert.Equal(99, Leer("CloudOnce.LogroCantidadAlcanzada0"));
        // The 100th kill reaches bronze and pays 1000, and the saved progress restarts at 0.
        Assert.True(matar.AumentarCantidadConseguida(1));
        Assert.Equal((EstadoLogro.Bronce, 1000, 1000, 0), (matar.estado, matar.reward, Dinero, Leer("CloudOnce.LogroCantidadAlcanzada0")));
        Assert.False(matar.AumentarCantidadConseguida(499));
        // 500 more reach silver, and money goes from 1000 to 2500.
        Assert.True(matar.AumentarCantidadConseguida(1));
        Assert.Equal((EstadoLogro.Plata, 1500, 2500), (matar.estado, matar.reward, Dinero));
        // A jump of 2000 goes straight to completed. Money reaches 4000 and the state is stored as
        // -1.
        Assert.True(matar.AumentarCantidadConseguida(2000));
        Assert.Equal((EstadoLogro.Completado, 4000, -1), (matar.estado, Dinero, Leer("CloudOnce.LOGROESTADO0")));
        Assert.False(combo.AumentarCantidadConseguida(29));
        // The combo achievement completes at 30, taking money from 4000 to 5000.
        Assert.True(combo.AumentarCantidadConseguida(1));
        Assert.Equal((EstadoLogro.Completado, 5000, -1), (combo.estado, Dinero, Leer("CloudOnce.LOGROESTADO7")));

        // reloaded, they stay completed, and the end of a run leaves them alone
        FrameLoop.Reset();
        // Resetting and registering again reloads the data from the same save folder, so
        // completion is read back from storage.
        Escenas.Registrar();
        Assert.Equal(EstadoLogro.Completado, DataSingleton.Instance.logros.Single(l => l.idLogro == 0).estado);
        Arena();
        LogrosController logros = De<LogrosController>();
        logros.enemigosMuertos = 5000;
        logros.comboWombo = 50;
        // Counts that would pass every tier change nothing: money stays at 5000 and no achievement
        // panel opens.
        logros.AcabarJuego();
        Esperar(0.1f);
        Assert.Equal(5000, Dinero);
        Assert.False(Abierto(logros.logroPanel.gameObject));
    }

    // Level -> price costeBase + factorCoste x level x (int)1.2^level, and the text the store shows.
    [Theory]
    [InlineData(0, 1, 0, 1100, "<color=#FFD900FF>HP:</color> 165")]
    [InlineData(5, 2, 0, 1700, "<color=#FFD900FF>Skill Recharge Time:</color> 2.96 s")]
    [InlineData(6, 10, 0, 19800, "<color=#FFD900FF>Critical Chance:</color> 11 %")]
    [InlineData(10, 3, 0, 1250, "<color=#FFD900FF>Damage Taken:</color> 97 %")]
    [InlineData(2, 2, 500, 1200, "<color=#FFD900FF>Shot speed:</color> 1.24 = 0.74 + <color=#FFD900FF>0.50</color> ")]
    public void StatPriceAndText(int id, int nivel, float anadido, int precio, string texto)
    {
        // The level is saved before CargarStats, so loading reads it.
        Guardar("CloudOnce.STADISTICA" + id, nivel);
        Stat stat = Data.CargarStats()[id];
        stat.valorAnadido = anadido;
        // recargarValores redoes the price and the text after the added value changes. Worked:
        // (int)1.2^level is 1 for levels 1, 2 and 3, and 6 for level 10.
        stat.recargarValores();
        Assert.Equal(precio, stat.actualPrice);
        Assert.Equal(texto, stat.mostrarStat);
    }

    [Fact]
    public void CardPrices_LockedShowsItsPrice_ThenTheLevelTable()
    {
        // In a fresh save, card 0 starts unlocked and card 25 locked.
        Card tornado = CardsSinlgeton.Instance.cards.Single(c => c.idCard == 25);
        Card bomba = CardsSinlgeton.Instance.cards.Single(c => c.idCard == 0);
        Assert.True(bomba.desbloqueado);
        Assert.False(tornado.desbloqueado);
        // While a card is locked, its price is the unlock price.
        Assert.Equal(4000, tornado.precioReal);
        tornado.Desbloquear();
        var precios = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            tornado.ActualizarNivelYPrecio();
            precios.Add(tornado.precioReal);
            tornado.AumentarNivel();
        }
        // The fifth price repeats the fourth, so the price stops rising at the end of the level
        // table.
        Assert.Equal(new[] { 1000, 2000, 3500, 5000, 5000 }, precios);
    }

    [Fact]
    public void TalentOffer_FromAShortPool_TheSpecialPerkFillsIn_ThenIsAllThatIsLeft()
    {
        Arena();
        PerkController perks = De<PerkController>();
        // Every unlocked perk except 3 and 4 is taken, leaving a short pool.
        foreach (Perk p in DataSingleton.Instance.perks.Where(p => p.desbloqueado && p.idPerk != 3 && p.idPerk != 4))
        {
            perks.ApplyPerk(p.idPerk);
        }
        string Oferta() => string.Join(",", perks.Get4RandomsPerks().Select(p => p == null ? "-" : p.idPerk.ToString()));
        // Perks 3 and 4 come in random order, perk 41 fills a third slot, and the last slot is
        // empty.
        Assert.Contains(Oferta(), new[] { "3,4,41,-", "4,3,41,-" });
        perks.ApplyPerk(3);
        Assert.Equal("4,41,-,-", Oferta());
        perks.ApplyPerk(41);
        // Taking 41 does not remove it from the offer; the score test applies it twice for +500
        // each.
        Assert.Equal("4,41,-,-", Oferta());
        perks.ApplyPerk(4);
        Assert.Equal("41,-,-,-", Oferta());
        Juego.perkGroup.SetActive(true);
        // With only perk 41 left, opening the picker shows a single active image.
        Assert.Single(Juego.perkGroup.GetComponentInChildren<PerkSelectManager>().imagenesPerks, i => i.gameObject.activeSelf);
    }

    // Earlier game overs, whether the first such ad is still to come, how the ad ends.
    [Theory]
    [InlineData(8, true, "finished", false, 9)]
    [InlineData(9, true, "skipped", true, 9)]
    [InlineData(5, false, "finished", false, 6)]
    [InlineData(6, false, "finished", true, 0)]
    public void NonRewardedAd_AfterNineGameOvers_ThenFromSix(int veces, bool primera, string final, bool anuncio, int despues)
    {
        // The counters are saved before the scene loads, so the game reads them at the start.
        Guardar("VecesNotRewareded", veces);
        Guardar("PrimeraVezNotRewareded", primera ? 1 : 0);
        Arena();
        // The console sets how the next ad ends.
        Orden("ad " + final);
        // NO_REVIVIR sends the death straight to the end of the run, with no revive dialog.
        PerkController.NO_REVIVIR = true;
        Jugador.OnTakeDamage(999);
        Esperar(0.1f);
        // A shown ad leaves this line in the captured output. Worked: 8 rises to 9 with no ad, and
        // 9 on the first time shows the ad. 5 rises to 6, and 6 shows the ad and resets the count
        // to 0.
        Assert.Equal(anuncio, Salida.Contains("Anuncio Mostrado {TipoAnuncio=notRewared}"));
        Assert.Equal(despues, Leer("VecesNotRewareded"));
        // The first-time flag stays set only while no ad has been shown.
        Assert.Equal(primera && !anuncio, Leer("PrimeraVezNotRewareded") == 1);
    }

    // NO_REVIVIR ends the run even with the revive perk; the perk revives once; otherwise the ad is offered.
    [Theory]
    [InlineData(true, true, "")]
    [InlineData(true, false, "")]
    [InlineData(false, false, "skipped")]
    [InlineData(false, false, "giveup")]
    public void DeathOrder_NoReviveThenRevivePerkThenTheAd(bool perkRevivir, bool noRevivir, string dialogo)
    {
        Arena();
        if (perkRevivir)
            De<PerkController>().ApplyPerk(34);
        PerkController.NO_REVIVIR = noRevivir;
        Jugador.OnTakeDamage(999);
        Esperar(2.1f);
        // The revive dialog opens only when there is no perk and NO_REVIVIR is off.
        Assert.Equal(dialogo != "", Abierto(Juego.dialogRevive.gameObject));
        if (dialogo == "giveup")
        {
            Orden("giveup");
        }
        else if (dialogo != "")
        {
            Orden("ad " + dialogo);
            // A skipped ad still logs the revive ad but does not revive the player.
            Orden("revive");
            Assert.Contains("Anuncio Mostrado {TipoAnuncio=revive}", Salida);
        }
        Esperar(0.3f);
        // Only the perk, with NO_REVIVIR off, brings the player back.
        bool revivido = perkRevivir && !noRevivir;
        Assert.Equal(revivido, !Jugador.isDead);
        Assert.Equal(!revivido, Abierto(Juego.endGamePanelController));
        if (revivido)
        {
            // The perk's active flag is cleared once it has been used.
            Assert.False(PerkController.PERK_REVIVE_ACTIVE);
            Orden("ok");
            Esperar(3.1f);
            // After "ok" and 3.1 s, a second death goes to the end panel without the dialog, so
            // the perk revives once.
            Jugador.OnTakeDamage(999);
            Esperar(2.1f);
            Assert.False(Abierto(Juego.dialogRevive.gameObject));
            Assert.True(Abierto(Juego.endGamePanelController));
        }
    }

    // The menu's share, rate and more-games calls, as the phone build makes them.
    [Fact]
    public void ShareRateAndMoreGames_AskThePhone()
    {
        // Mundo captures the console, so the phone calls can be read from Salida.
        CrossPlataformFunctions.ShareApp("Share", "text");
        Assert.Contains("startActivity: chooser for action ACTION_SEND, type text/plain, extras EXTRA_SUBJECT=Share, EXTRA_TEXT=text", Salida);
        CrossPlataformFunctions.RateApp();
        Assert.Contains("OpenURL: market://details?id=", Salida);
        CrossPlataformFunctions.MoreGames();
        Assert.Contains("/store/apps/developer?id=", Salida);
    }
}
