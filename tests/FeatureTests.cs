// One short test per feature of the game, each through the start's own scenes and commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CloudOnce;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FeatureTests : Mundo
{
    /// <summary>
    /// Rebuilt from the hierarchy on every read, so indexes and slot names follow the deck's
    /// current child order rather than a copy kept from an earlier frame.
    /// </summary>
    static List<Transform> Cartas
    {
        get
        {
            Transform mano = Uno<DeckController>().barajaContent.transform;
            return Enumerable.Range(0, mano.childCount).Select(mano.GetChild).ToList();
        }
    }
    /// <summary>
    /// Takes the first TextMeshProUGUI under the card, inactive ones included, and tests compare
    /// that text with Card.title to find a card in the hand.
    /// </summary>
    static string Titulo(Transform carta) => carta.GetComponentInChildren<TextMeshProUGUI>(true).text;

    // The card picker screen: these cards selected, the others not (as the start does for mode 3).
    static void Elegir(params int[] ids)
    {
        // Every card is written, not just the listed ones, so a selection left by an earlier call
        // never survives; ComprobarSeleccion then lets each card pick the new flag up.
        foreach (Card carta in CardsSinlgeton.Instance.cards)
        {
            EncryptedPlayerPrefs.SetBool("SKILLSELECCIONADA" + carta.idCard, ids.Contains(carta.idCard));
            carta.ComprobarSeleccion();
        }
    }

    // Bullets fired by the gun's next shot.
    static int BalasDelDisparo()
    {
        // Snapshots the projectiles already present, waits up to 1 s for any new one, then counts
        // all new ones at that moment, so the count relies on one shot's bullets appearing in the
        // same frame.
        var viejas = new HashSet<Projectile>(Todos<Projectile>());
        Hasta(() => Todos<Projectile>().Any(p => !viejas.Contains(p)), 1);
        return Todos<Projectile>().Count(p => !viejas.Contains(p));
    }

    [Fact]
    public void StartRun_DropsIn_ThenShootsAndSpawns()
    {
        Jugar(aterrizar: false);
        // With aterrizar false the drop is still under way: the commander is above y 4 and neither
        // the gun nor the spawner has started.
        Assert.True(Jugador.transform.position.y > 4 && !Gun.shoot && !Enemigos.enabled);
        Esperar(1.5f);
        // After 1.5 s the drop has ended exactly at ground level and both systems are switched on.
        Assert.Equal(0f, Jugador.transform.position.y);
        Assert.True(Gun.shoot && Enemigos.enabled);
        Esperar(3);
        Assert.NotEmpty(Enemigos.GetAllEnemies());
        Assert.NotEmpty(Todos<Projectile>());
    }

    [Fact]
    public void TheStartRefusesAModeCharacterOrCardTheMenuDoesNotOffer()
    {
        // Each line must end with exit code 1: mode 9 lies past 0-8, character 7 is not offered,
        // and the third line names cards the picker does not offer.
        foreach (string orden in new[] { "game 9", "game 1 7", "game 3 0 14 15 16 17 23" })
        {
            Assert.Equal(1, Program.Main(orden.Split(' ')));
        }
        Assert.Contains("usage: game [mode 0-8]", Salida);
    }

    [Fact]
    public void Joystick_MovesTheCommanderInsideTheArena()
    {
        Arena();
        Orden("move 1 0");
        Esperar(0.5f);
        Assert.InRange(Jugador.transform.position.x, -4f, -2f);
        Orden("move 0 0");
        Vector3 quieto = Jugador.transform.position;
        Esperar(0.5f);
        // Zero input must leave the position exactly equal after 0.5 s, so no drift or slide is
        // tolerated.
        Assert.Equal(quieto, Jugador.transform.position);
        Orden("move 1 0");
        Esperar(2);
        // Two more seconds of input would carry the commander well past this point at the speed
        // shown above, so the 0.27-wide band checks that the arena's edge stops it.
        Assert.InRange(Jugador.transform.position.x, -7.27f, -7f);
        Orden("move 0 -1");
        Esperar(2);
        Assert.InRange(Jugador.transform.position.z, 3.5f, 3.8f);
        // The step counter has to reach at least 135 over these moves.
        Assert.True(Cuentas.pasosRecorridos >= 135);
    }

    [Fact]
    public void AutoAimShootsAndKills_EnemiesSink_MummyExplodes_GiantHitsFromAfar()
    {
        Jugar();
        SinOleadas();
        EnemyIA zombie = Zombie(3, 0);
        Esperar(0.1f);
        // Within 0.1 s the zombie placed at Zombie(3, 0) becomes the commander's target.
        Assert.Same(zombie, Jugador.enemyTarget);
        Hasta(() => zombie.isDead, 3);
        // One to three hits kill it, which bounds the gun's damage against a zombie's health.
        Assert.InRange(Cuentas.bulletsHited, 1, 3);
        Assert.Equal(EnemyIA.Estado.Death, zombie.currentEstado);
        Esperar(6);
        Assert.True(zombie.transform.position.y < 0.2f);
        Esperar(8);
        // Comparing with null uses UnityEngine.Object's equality, so a destroyed enemy compares
        // equal to null.
        Assert.True(zombie == null);

        // With the gun off the mummy is not shot, so it reaches the commander and explodes.
        Gun.shoot = false;
        EnemyIA momia = Enemigo("SpawnMommy", 3, 0);
        Hasta(() => momia == null, 4);
        // 125 - 25 × 0.99 = 100.25: the explosion's 25 after the 1% reduction.
        Assert.Equal(125 - 25 * 0.99f, Jugador.health);
        Assert.Equal(1, Cuantos("Explosion"));

        EnemyIA gigante = Enemigo("SpawnGiantZombie", 3, 0);
        // Health of 100.25 is just above 100, so this waits for the giant's first blow.
        Hasta(() => Jugador.health < 100, 6);
        // 125 - 55 × 0.99 = 70.55, so the giant's blow added 30 to the mummy's 25, both reduced by
        // 1%; compared to 3 decimals.
        Assert.Equal(125 - 55 * 0.99f, Jugador.health, 3);
        // The blow lands while the giant is still more than 1 unit away.
        Assert.True(Vector3.Distance(gigante.transform.position, Jugador.transform.position) > 1);
        Gun.shoot = true;
        Hasta(() => gigante.isDead, 10);
        Assert.Equal(1, Cuentas.cantidadGiantZombies);
    }

    [Fact]
    public void KillRewards_ExpScoreComboDropsAndTheFivePickups()
    {
        Arena();
        ScoreController puntos = De<ScoreController>();
        // Nine zombies along z -4 to 4, all killed in the same frame, make one combo of nine.
        for (int i = 0; i < 9; i++)
            Zombie(3, i - 4).OnTakeDamage(999);
        Esperar(0.1f);
        Assert.Equal("X9", De<ComboController>().texto.text);
        Esperar(2);
        // 9 × 100 + 9 × 50 = 1350 points, maximum combo 9, and the level text still 1.
        Assert.Equal((9 * 100 + 9 * 50, "1350", 9, "1"), (puntos.totalScore, puntos.scoreTxt.text, Cuentas.maxCombo, Juego.expText.text));
        // one combo ended, and the frames with none in progress count nothing
        Assert.Equal(1, Cuentas.cantidadCombos);
        // A bar above 90 leaves the first level just out of reach; the kill at the end of this
        // test crosses it.
        Assert.True(Juego.expSlider.value > 90);

        // drops wait for their mini-tutorial; then each of the five pickups does its part when touched
        PowerUpController drops = De<PowerUpController>();
        drops.DropearPowerUp(new Vector3(3, 0, 0));
        // dropearPowerUps is still off, so this drop creates nothing.
        Assert.Empty(Todos<PowerUp>());
        drops.dropearPowerUps = true;
        // Lower health and one card fewer give the Vida and Carta pickups room to show their
        // effect.
        Jugador.health = 50;
        Object.Destroy(Cartas[0].gameObject);
        float velocidad = Jugador.speed;
        foreach (string tipo in new[] { "Vida", "Carta", "Velocidad", "Especial", "Oro" })
        {
            // Each pass leaves one pickup type in the list and drops it on the commander's
            // position, so it is touched at once.
            drops.powerUps = new[] { Escenas.P("PowerUp" + tipo) };
            drops.DropearPowerUp(Jugador.transform.position);
            Esperar(0.1f);
        }
        Assert.Empty(Todos<PowerUp>());
        // Vida raises 50 to 80, Carta refills the hand to 5, Velocidad adds 1.5, Especial puts one
        // item in the special container, Oro counts one gold pickup, and the pickups score 500
        // together.
        Assert.Equal((80f, 5, velocidad + 1.5f, 1, 1, 500), (Jugador.health, Cartas.Count, Jugador.speed,
            De<SpecialSkillController>().SpecialContainer.transform.childCount, puntos.goldPowerUpsRecogidos, puntos.powerUpPoints));
        Esperar(5);
        // The speed bonus is gone within 5 s.
        Assert.Equal(velocidad, Jugador.speed);

        Zombie(3, 0).OnTakeDamage(999);
        Esperar(2);
        // This kill crosses the level: text 2, and the next level needs 150.
        Assert.Equal(("2", 150f), (Juego.expText.text, Juego.expSlider.maxValue));
    }

    // 0: the talent choice on level-up; otherwise the perk as the panel's select button applies it.
    public static TheoryData<int> Perks =>
        new TheoryData<int>(new[] { 0, 1, 2, 6, 10, 12, 13, 17, 18, 20, 23, 24, 25, 26, 28, 29, 30, 31, 33, 35, 37, 38, 39, 40 });

    [Theory]
    [MemberData(nameof(Perks))]
    public void LevelUpTalentChoice_AndPerkEffects(int perk)
    {
        Arena();
        EnemyIA zombie = Zombie(1, 0);
        // Brings the zombie's health to 1000, so each perk's damage reads straight off it (perk 17
        // leaves 996).
        zombie.AumentarVidaMaximaYCurar(970);
        Esperar(0.05f);
        // The zombie is held in place so it never reaches the commander during the checks.
        zombie.dontMove = true;
        // Health at 50 leaves room for the healing perks: perk 10 adds 62.5, perk 33 adds 8 at
        // once and 8 more within 4 s.
        Jugador.health = 50;
        float velocidad = Jugador.speed;
        if (perk == 0)
        {
            // 100 experience is exactly one level; for the next 2.1 s time runs at 0.2 and the
            // commander is immune.
            Juego.AumentarExperiencia(100);
            Esperar(2.1f);
            Assert.Equal(("2", 0.2f, true), (Juego.expText.text, Time.timeScale, Jugador.isInmune));
            Esperar(5);
            // Five seconds on, the talent panel is open with time stopped, offering four Talento
            // images.
            Assert.True(Abierto(Juego.perkGroup) && Time.timeScale == 0);
            Assert.Equal(4, Juego.perkGroup.GetComponentsInChildren<UnityEngine.UI.Image>().Count(i => i.name.StartsWith("Talento")));
            // The perk command answers with a line starting with talent, closes the panel and
            // counts one perk.
            Assert.StartsWith("talent ", Orden("perk 2"));
            Assert.False(Abierto(Juego.perkGroup));
            Assert.Equal(1, Cuentas.cantidadPerks);
            Assert.True(Time.timeScale > 0.5f);
            return;
        }
        if (perk == 35)
            UnityEngine.Random.InitState(6); // the roll of perk 35 then comes out 5 of 0-5: death
        De<PerkController>().ApplyPerk(perk);
        Esperar(0.1f);
        switch (perk)
        {
            case 1:
                // Perk 1 halves the time between shots and adds 0.8 speed; a single 30 s frame
                // then runs both effects out.
                Assert.Equal((Gun.initialmsBetweenShoots / 2, velocidad + 0.8f), (Gun.msBetweenShoots, Jugador.speed));
                FrameLoop.RunFrame(30);
                Esperar(0.1f);
                Assert.Equal(Gun.initialmsBetweenShoots, Gun.msBetweenShoots);
                // Speed is compared to 3 decimals.
                Assert.Equal(velocidad, Jugador.speed, 3);
                break;
            // Perk 2 adds experience over time: more than 20 within 5.1 s.
            case 2: Esperar(5.1f); Assert.True(Juego.expSlider.value > 20); break;
            case 6:
                // Perk 6 drops health to 1 and grants three levels, each waiting for its own
                // talent choice.
                Assert.Equal(1, Jugador.health);
                // three level-ups, a talent chosen after each
                foreach (string nivel in new[] { "2", "3", "4" })
                {
                    Hasta(() => Abierto(Juego.perkGroup) && Time.timeScale == 0, 8);
                    Assert.Equal(nivel, Juego.expText.text);
                    Orden("perk 1");
                }
                Esperar(2.1f);
                // Still level 4 after 2.1 s, so exactly three levels came.
                Assert.Equal("4", Juego.expText.text);
                break;
            case 10: Assert.Equal(50 + 62.5f, Jugador.health); break;
            // The 1000-health zombie dies at once.
            case 12: Assert.True(zombie.isDead); break;
            case 13: Assert.Equal(1, Cuantos("Mina")); break;
            // Perk 17 deals 4 damage.
            case 17: Assert.Equal(996, zombie.health); break;
            // Two bullets per shot.
            case 18: Gun.shoot = true; Assert.Equal(2, BalasDelDisparo()); break;
            case 20:
                Gun.shoot = true;
                BalasDelDisparo();
                Transform bala = Todos<Projectile>().Last().transform;
                Vector3 antes = bala.position;
                FrameLoop.RunFrame(0.1f);
                // (5 + 0.01) × 1.75 × 0.1 = 0.87675, the distance the newest bullet covers in the
                // 0.1 s frame, checked to 3 decimals.
                Assert.Equal((5 + 0.01f) * 1.75f * 0.1f, Vector3.Distance(antes, bala.position), 3);
                break;
            // 187.5 is 125 × 1.5, set both as starting health and as the health bar's maximum.
            case 23: Assert.Equal((187.5f, 187.5f), (Jugador.startingHealth, Juego.hpSlider.maxValue)); break;
            // The next level needs 85 instead of 100.
            case 24: Assert.Equal(85, Juego.expSlider.maxValue); break;
            case 25: Assert.Equal(velocidad + 0.4f, Jugador.speed); break;
            case 26:
                // a kill scores double for the minute, then death without revive
                zombie.OnTakeDamage(9999);
                // 200 is twice the 100 a kill scores in
                // KillRewards_ExpScoreComboDropsAndTheFivePickups.
                Assert.Equal(200, De<ScoreController>().totalScore);
                Assert.True(PerkController.NO_REVIVIR);
                // One 60 s frame runs the minute out.
                FrameLoop.RunFrame(60);
                Esperar(0.5f);
                Assert.True(Jugador.isDead && Abierto(Juego.endGamePanelController));
                break;
            case 28: Assert.Equal(1, Cuantos("MinaPlasma")); break;
            case 29: Assert.Equal(1, Cuantos("MinaVeneno")); break;
            case 30:
                De<PowerUpController>().dropearPowerUps = true;
                // The pickup is 3 units away and the commander does not move, yet it is collected
                // within 2 s.
                De<PowerUpController>().DropearPowerUp(new Vector3(-3, 0, 0));
                Esperar(2);
                Assert.Equal(1, Cuentas.powerUpsCogidos);
                break;
            // Perk 31 drops one pickup on its own.
            case 31: Assert.Single(Todos<PowerUp>()); break;
            case 33:
                // 50 + 8 = 58 at once, and 8 more within 4 s gives 66.
                Assert.Equal(58, Jugador.health);
                Esperar(4);
                Assert.Equal(66, Jugador.health);
                break;
            // The commander dies while health still reads 50, and no revive is offered.
            case 35: Assert.True(Jugador.isDead && PerkController.NO_REVIVIR && Jugador.health == 50); break;
            case 37: Assert.Equal(0.8f, Time.timeScale); break;
            case 38: Gun.shoot = true; Assert.Equal(3, BalasDelDisparo()); break;
            case 39: Assert.Single(Todos<TornadoEffect>()); break;
            case 40: Assert.Equal(1, Cuantos("OrbeEstatico")); break;
        }
    }

    [Fact]
    public void HandOfFive_DoubleTapOrDragUsesACard_ThenItRefills()
    {
        // In card picker mode the hand holds just these five, in slots named 0 to 4.
        Elegir(0, 1, 2, 6, 10);
        Jugar(GameModeController.MODO_CARD_PICKER);
        Assert.Equal(new[] { "0", "1", "2", "3", "4" }, Cartas.Select(c => c.name));
        // two taps more than the double tap's 0.5 s apart use nothing
        Draggable ultima = Cartas[4].GetComponent<Draggable>();
        ultima.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
        Esperar(0.6f);
        // The second tap comes 0.6 s after the first, outside the 0.5 s window.
        ultima.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
        Esperar(0.1f);
        Assert.Equal(5, Cartas.Count);
        // Both commands take a 1-based slot: card 1 uses slot 0 and drag 3 uses slot 2, leaving 1,
        // 3 and 4.
        Assert.StartsWith("used ", Orden("card 1"));
        Assert.StartsWith("used ", Orden("drag 3"));
        Esperar(0.1f);
        Assert.Equal(new[] { "1", "3", "4" }, Cartas.Select(c => c.name));
        Esperar(6);
        // Within 6 s the hand is back to five, and only the two real uses are counted.
        Assert.Equal((5, 2), (Cartas.Count, Cuentas.cartasUsadas));
    }

    /// <summary>
    /// The 22 card scripts; each case finds the single card whose cardScript has that name.
    /// </summary>
    public static TheoryData<string> Scripts => new TheoryData<string>(("Bomb CircularShoot Mine BloodPool CrossShot Inmune LightingCloud"
        + " MassHold BoomerangShot FireRing PowerShoot RapidFire Sprint Reflex SpiralShoot Novas PlasmaBombCard Shield StaticSpawner"
        + " PortalSpawner Tornado OrbitSpawner").Split(' '));

    [Theory]
    [MemberData(nameof(Scripts))]
    public void EveryCardsEffect(string script)
    {
        Card carta = CardsSinlgeton.Instance.cards.Single(c => c.cardScript.name == script);
        // Five cards always: the card itself plus four of 0, 1, 2, 6, 10 other than it; for card 2
        // that is 0, 1, 6, 10, 2.
        Elegir(new[] { 0, 1, 2, 6, 10 }.Except(new[] { carta.idCard }).Take(4).Append(carta.idCard).ToArray());
        Arena(GameModeController.MODO_CARD_PICKER);
        // This zombie is brought to 1000 health so damage reads as 1000 - health.
        EnemyIA zombie = Zombie(0, -2.5f);
        zombie.AumentarVidaMaximaYCurar(970);
        // the deck deals in its own shuffled order: deal on until the card comes
        while (!Cartas.Any(c => Titulo(c) == carta.title))
        {
            // Discards the first card, runs one frame so the removal takes effect, then deals a
            // new one, until the wanted card is in the hand.
            Object.Destroy(Cartas[0].gameObject);
            FrameLoop.RunFrame(Consola.Frame);
            Uno<DeckController>().GetNewCard();
        }
        Esperar(0.1f);
        // a second zombie for the boomerang to fly on to; hits on both counted
        int golpes = 0;
        foreach (EnemyIA z in script == "BoomerangShot" ? new[] { zombie, Zombie(2, -2.5f) } : new[] { zombie })
            z.OnDamageTaken += () => golpes++;
        float velocidad = Jugador.speed;
        // Bullets already flying are counted first, so nuevas holds only those the card adds.
        int balas = Todos<Projectile>().Length;
        Transform hueco = Cartas.First(c => Titulo(c) == carta.title);
        CardTemplate usada = hueco.GetComponentInChildren<CardTemplate>();
        // Slot names are 0-based and the card command 1-based, hence the + 1.
        Assert.StartsWith("used ", Orden("card " + (int.Parse(hueco.name) + 1)));
        Esperar(0.6f);
        float dano = 1000 - zombie.health;
        int nuevas = Todos<Projectile>().Length - balas;
        // what is left on the ground hits the zombie once it walks up to the commander
        float Golpe(float segundos)
        {
            // Returns 0 if neither damage nor death comes within the time given.
            Hasta(() => zombie.health < 1000 || zombie.isDead, segundos);
            return 1000 - zombie.health;
        }
        switch (script)
        {
            // Bomb deals 40, LightingCloud 25 and Novas 17 within 0.6 s of use.
            case "Bomb": Assert.Equal(40, dano); break;
            case "CircularShoot": Assert.True(nuevas >= 12); break;
            case "Mine": Assert.Equal(1, Cuantos("Mina")); Assert.Equal(50, Golpe(3)); break;
            case "BloodPool": Assert.True(Cuantos("CharcoSangre") >= 1); break;
            case "CrossShot": Assert.True(nuevas >= 4); break;
            case "Inmune": Assert.True(Jugador.isInmune); break;
            case "LightingCloud": Assert.Equal(25, dano); break;
            case "MassHold": Assert.True(zombie.dontMove); break;
            case "BoomerangShot":
                // Three hits across the two zombies, and no fourth in the following second.
                Hasta(() => golpes == 3, 3);
                Esperar(1);
                Assert.Equal(3, golpes);
                break;
            // FireRing's card template is gone after use.
            case "FireRing": Assert.True(usada == null); break;
            case "PowerShoot": Assert.True(dano >= 70); break;
            // RapidFire sets 190 ms between shots, Sprint adds 2 speed, Reflex sets time to 0.3.
            case "RapidFire": Assert.Equal(190, Gun.msBetweenShoots); break;
            case "Sprint": Assert.Equal(velocidad + 2, Jugador.speed); break;
            case "Reflex": Assert.Equal(0.3f, Time.timeScale); break;
            case "SpiralShoot": Assert.True(nuevas >= 3); break;
            case "Novas": Assert.Equal(17, dano); break;
            case "PlasmaBombCard": Assert.Equal(60, Golpe(3)); break;
            // The shield takes the 10 damage, leaving health at its start.
            case "Shield": Jugador.OnTakeDamage(10); Assert.Equal(Jugador.startingHealth, Jugador.health); break;
            case "StaticSpawner": Assert.Equal(9, Golpe(3)); break;
            // Golpe's result is not used; it only waits until the zombie reaches the portal area.
            case "PortalSpawner": Golpe(3); Assert.True(zombie.isDead && Todos<PortalManager>().Single().usosAntesDeDestruirse == 3); break;
            case "Tornado": Assert.Equal(7, Golpe(3)); break;
            case "OrbitSpawner":
                Assert.Equal(3, Jugador.GetComponentsInChildren<Orbit>().Length);
                // Each orb hits for 7, so the damage by the first hit frame is a multiple of 7
                // even when several orbs strike together.
                Assert.Equal(0, Golpe(3) % 7);
                break;
        }
    }

    // Characters 0-3: their health, then their ultimate once five kills fill the bar (perk 9 doubles each kill).
    [Theory]
    [InlineData(0, 125)] [InlineData(1, 155)] [InlineData(2, 115)] [InlineData(3, 120)]
    public void UltimateBarFills_AndEachCharactersUltimate(int personaje, float vida)
    {
        Arena(personaje: personaje);
        // Each character's starting health: 125, 155, 115 and 120.
        Assert.Equal(vida, Jugador.startingHealth);
        SpecialSkillController especial = De<SpecialSkillController>();
        De<PerkController>().ApplyPerk(9);
        if (personaje == 2)
            De<PerkController>().ApplyPerk(3); // the scout's sprint then adds 1.35 times its speed, and takes it all back
        void CincoMuertes()
        {
            // Five kills along z -2 to 2, then 0.1 s for the bar to take them in.
            for (int i = 0; i < 5; i++)
                Zombie(3, i - 2).OnTakeDamage(999);
            Esperar(0.1f);
        }
        CincoMuertes();
        // A value of 1 is a full bar.
        Assert.Equal(1, especial.specialSkillSlider.value);
        float velocidad = Jugador.speed;
        // The ultimate command reports the title of the special card RecuperarHabilidadEspecial
        // gives for this character.
        Assert.Equal("used " + CardsSinlgeton.Instance.RecuperarHabilidadEspecial(personaje).title, Orden("ultimate"));
        Esperar(0.5f);
        switch (personaje)
        {
            // The ring ultimate puts at least 12 bullets under the pool.
            case 0: Assert.True(Uno<PoolObject>().transform.childCount >= 12); break;
            case 1: Assert.True(Gun.heavyUltimate && Gun.msBetweenShoots == 100); break;
            // 1.5 × 1.35 = 2.025 speed added.
            case 2: Assert.True(Jugador.speed == velocidad + 1.5f * 1.35f && Cuantos("CharcoSangre") >= 1); break;
            case 3: Assert.True(Cuantos("BalaBoomerang") >= 1); break;
        }
        // Up to 8 s for the ultimate to end and be counted.
        Hasta(() => Cuentas.cantidadUltimateSkillUsadas == 1, 8);
        Esperar(0.1f);
        // Afterwards the bar and the special container are empty and fire rate and speed are back
        // to their values from before the ultimate.
        Assert.Equal((0f, 0, Gun.initialmsBetweenShoots, velocidad),
            (especial.specialSkillSlider.value, especial.SpecialContainer.transform.childCount, Gun.msBetweenShoots, Jugador.speed));
        if (personaje == 0)
        {
            // a bullet of the ring's pool gets its own 4 s on each use, also after it came back early
            PoolObject pool = Uno<PoolObject>();
            // Waits until every pooled bullet is inactive, so the next fetch reuses one of them.
            Hasta(() => Enumerable.Range(0, pool.transform.childCount).All(i => !pool.transform.GetChild(i).gameObject.activeSelf), 5);
            GameObject bala = pool.GetObject(Vector3.up * 20, Quaternion.identity);
            // Speed 0 keeps the bullet still, so only its timer can end it.
            bala.GetComponent<Projectile>().setVelocity(0);
            Esperar(2);
            bala.GetComponent<Projectile>().Destruir();
            // Returned after 2 of its 4 s, the same object comes back from the pool.
            Assert.Same(bala, pool.GetObject(Vector3.up * 20, Quaternion.identity));
            Esperar(3);
            // Still active 3 s after the new fetch and gone by 4.1 s: the timer restarted at the
            // fetch.
            Assert.True(bala.activeSelf);
            Esperar(1.1f);
            Assert.False(bala.activeSelf);
        }
        // the used ultimate opens the bar again: a second fill
        CincoMuertes();
        Assert.Equal((1f, 1), (especial.specialSkillSlider.value, especial.SpecialContainer.transform.childCount));
    }

    [Theory]
    [InlineData(true)] [InlineData(false)]
    public void DifficultyRamp_AndTheUnlockedEnemies(bool desbloqueados)
    {
        // With both keys at 1, enemy types 1 and 2 join the run; at 0 only type 0 arrives.
        Guardar("CloudOnce.MomiasMostradas", desbloqueados ? 1 : 0);
        Guardar("CloudOnce.GiantZombieMostradas", desbloqueados ? 1 : 0);
        Jugar();
        // Gun off, and each enemy is recorded and destroyed in the frame it is seen, so every
        // arrival is logged once with its spawn values.
        Gun.shoot = false;
        var llegadas = new List<(float t, int tipo, float vida, float dano, float velocidad)>();
        while (Time.timeSinceLevelLoad < 75)
        {
            FrameLoop.RunFrame(Consola.Frame);
            foreach (EnemyIA e in Enemigos.GetAllEnemies().Where(e => e != null).Select(e => e.GetComponent<EnemyIA>()))
            {
                llegadas.Add((Time.timeSinceLevelLoad, e.tipoEnemigo, e.startingHealth, e.damage, e.navMeshAgent.speed));
                Object.Destroy(e.gameObject);
            }
        }
        var zombies = llegadas.Where(l => l.tipo == 0).ToList();
        // tougher after 60 s (health), 70 s (damage) and 10 s (speed)
        Assert.All(zombies, z => Assert.True((z.t > 60) == (z.vida > 30) && (z.t > 70) == (z.dano > 10) && (z.t > 10) == (z.velocidad > 1.2f)));
        // The last gap between arrivals must be at least 0.2 s shorter than the first, so spawns
        // speed up over 75 s.
        Assert.True(llegadas[^1].t - llegadas[^2].t < llegadas[1].t - llegadas[0].t - 0.2f);
        if (desbloqueados)
        {
            // First type 1 between 35 and 50 s, first type 2 between 60 and 75 s.
            Assert.InRange(llegadas.First(l => l.tipo == 1).t, 35, 50);
            Assert.InRange(llegadas.First(l => l.tipo == 2).t, 60, 75);
        }
        else
        {
            // Every arrival is a type 0 zombie.
            Assert.Equal(llegadas.Count, zombies.Count);
        }
    }

    [Fact]
    public void DamageShield_DeathReviveByAdWithImmunity_ThenTheEnd()
    {
        Arena();
        Zombie(1.5f, 0);
        Hasta(() => Jugador.health < 125, 3);
        // One hit of 10 less 1%: 125 - 9.9 = 115.1, also shown on the health bar.
        Assert.Equal((125 - 10 * 0.99f, Jugador.health), (Jugador.health, Juego.hpSlider.value));
        Jugador.SetShield(true);
        Jugador.OnTakeDamage(50);
        // With the shield on, 50 damage changes nothing.
        Assert.Equal(125 - 10 * 0.99f, Jugador.health);
        Jugador.SetShield(false);

        // 100 less the upgrade's 1% leaves exactly 0: death, once; a dead commander takes no more hits
        int muertes = 0;
        Jugador.OnDeath += () => muertes++;
        Jugador.health = 99;
        // 99 - 100 × 0.99 = 0.
        Jugador.OnTakeDamage(100);
        // Death stops the gun and the enemy spawning.
        Assert.True(Jugador.isDead && !Gun.shoot && !Enemigos.spawnEnemys);
        Jugador.OnTakeDamage(50);
        // The second hit on the dead commander does not raise OnDeath again.
        Assert.Equal(1, muertes);
        Esperar(2.1f);
        // 2.1 s after death the revive offer is open with time stopped.
        Assert.True(Abierto(Juego.dialogRevive.gameObject) && Time.timeScale == 0);
        Orden("revive");
        Assert.False(Abierto(Juego.dialogRevive.gameObject));
        // Revived at the full 125 with the gun back on and immune, then a second dialog waits,
        // frozen, for ok.
        Assert.True(!Jugador.isDead && Jugador.health == 125 && Gun.shoot && Jugador.isInmune);
        Assert.True(Abierto(Juego.reviveDialog) && Time.timeScale == 0);
        Orden("ok");
        Assert.Equal(1, Time.timeScale);
        Jugador.OnTakeDamage(50);
        // Immunity absorbs the 50.
        Assert.Equal(125, Jugador.health);
        Esperar(3.1f);
        // Immunity ends within 3.1 s.
        Assert.False(Jugador.isInmune);

        Jugador.OnTakeDamage(999);
        Esperar(2.1f);
        // On the second death no revive offer comes; the end panel opens instead.
        Assert.False(Abierto(Juego.dialogRevive.gameObject));
        Assert.True(Abierto(Juego.endGamePanelController));
        // experience granted to the dead commander fills the bar to its top (100) and counts no further
        Juego.AumentarExperiencia(200);
        Esperar(3);
        // Experience counted ends between 99 and 104.
        Assert.InRange(Cuentas.conseguirExp, 99, 104);
    }

    [Fact]
    public void EndOfRun_PanelMoneyMissionsGamesPlayedAdAndCloudSave()
    {
        // From 9, the end of this run plays a rewarded video and the counter goes back to 0.
        Guardar("VecesNotRewareded", 9);
        Mission matar = MissionsSingleton.Instance.missions.Single(m => m.idMision == 3);
        // Mission 3 in slot 0 starts at 50, so the two kills take it to 52; mission 16 sits in
        // slot 1.
        matar.ActivarMission(0);
        matar.AumentarCantidadCompletada(50);
        MissionsSingleton.Instance.missions.Single(m => m.idMision == 16).ActivarMission(1);
        Arena();
        Zombie(3, 0).OnTakeDamage(999);
        Zombie(3, 1).OnTakeDamage(999);
        Esperar(2);
        Jugador.OnTakeDamage(999);
        Esperar(2.1f);
        // Declines the revive offer.
        Orden("giveup");
        Esperar(0.3f);
        ScoreController puntos = De<ScoreController>();
        EndGamePanel final = Juego.endGamePanelController.GetComponent<EndGamePanel>();
        Assert.True(Abierto(final.gameObject) && final.misionCompletadaObject.activeSelf && puntos.totalScore > 300);
        // The panel shows the run's score and money, and the saved money equals the run's total.
        Assert.Equal((puntos.totalScore.ToString(), puntos.totalDinero.ToString(), puntos.totalDinero),
            (final.scoreText.text, final.dineroText.text, Dinero));
        Assert.Equal((52, 1, 1), (Leer("CloudOnce.MISIONCOMPLETADA3"), Leer("CloudOnce.MISIONCOMPLETADA16"), CloudVariables.vecesJugadas));
        Assert.Contains("Ad rewardedVideo: Finished", Salida);
        Assert.Equal(0, Leer("VecesNotRewareded"));
        // The money also reaches playerprefs.json under the key CloudOnce.DINERO.
        Assert.Contains("\"CloudOnce.DINERO\": " + Dinero, File.ReadAllText(Path.Combine(PlayerPrefs.Folder, "playerprefs.json")));
    }

    // Mode 4 (terrain change) has its own test, TerrainChangeMode_CyclesTheFourTerrainsUntilTheEnd.
    [Theory]
    [InlineData(GameModeController.MODO_EASY)]
    [InlineData(GameModeController.MODO_NORMAL)]
    [InlineData(GameModeController.MODO_CRAZY)]
    [InlineData(GameModeController.MODO_CARD_PICKER)]
    [InlineData(GameModeController.MODO_NO_DEFENSE_SKILL)]
    [InlineData(GameModeController.MODO_HARD)]
    [InlineData(GameModeController.MODO_DOBLE_ZOMMBI)]
    [InlineData(GameModeController.MODO_DOBLE_EXP)]
    public void GameModes(int modo)
    {
        // Only the card picker mode reads this selection; it gives the five titles checked in that
        // case.
        Elegir(4, 5, 7, 12, 13);
        Jugar(modo);
        Gun.shoot = false;
        float inicio = Time.timeSinceLevelLoad;
        switch (modo)
        {
            case GameModeController.MODO_EASY:
            case GameModeController.MODO_NORMAL:
                Hasta(() => Enemigos.GetAllEnemies().Length > 0, 5);
                // The first enemy appears about 4 s after start in easy mode and about 2 s in
                // normal, within 0.1 s.
                Assert.InRange(Time.timeSinceLevelLoad - inicio, modo == GameModeController.MODO_EASY ? 3.9f : 1.9f, modo == GameModeController.MODO_EASY ? 4.1f : 2.1f);
                break;
            case GameModeController.MODO_CRAZY:
                // Crazy mode doubles starting health to 250.
                Assert.Equal(250, Jugador.startingHealth);
                // cards come at half the interval: two gaps fill 2980 / 2 ms apart
                Object.Destroy(Cartas[0].gameObject);
                Object.Destroy(Cartas[1].gameObject);
                Hasta(() => Cartas.Count == 4, 3);
                float primera = Time.timeSinceLevelLoad;
                Hasta(() => Cartas.Count == 5, 3);
                // 2980 / 2 = 1490 ms, inside the 1.45-1.55 s band.
                Assert.InRange(Time.timeSinceLevelLoad - primera, 1.45f, 1.55f);
                break;
            case GameModeController.MODO_CARD_PICKER: Assert.All(Cartas, c => Assert.Contains(Titulo(c), "Cross Shot|Immune|Mass Hold|Sprint|Reflex".Split('|'))); break;
            case GameModeController.MODO_NO_DEFENSE_SKILL:
                // 125 × 1.25 = 156.25, and no card in the hand is a defensive skill.
                Assert.Equal(125 * 1.25f, Jugador.startingHealth);
                Assert.All(Cartas, c => Assert.False(CardsSinlgeton.Instance.cards.First(k => k.title == Titulo(c)).defensiveSkills));
                break;
            case GameModeController.MODO_HARD:
                EnemyIA duro = Zombie(3, 0);
                // A zombie in hard mode has 60 health and deals 20.
                Assert.Equal((60f, 20f), (duro.startingHealth, duro.damage));
                break;
            case GameModeController.MODO_DOBLE_ZOMMBI:
                Hasta(() => Enemigos.GetAllEnemies().Length > 0, 3);
                // Enemies arrive two at a time.
                Assert.Equal(2, Enemigos.GetAllEnemies().Length);
                break;
            // 125 / 2 = 62.5 starting health.
            case GameModeController.MODO_DOBLE_EXP: Assert.Equal(125 / 2f, Jugador.startingHealth); break;
        }
    }

    [Fact]
    public void TerrainChangeMode_CyclesTheFourTerrainsUntilTheEnd()
    {
        Arena(GameModeController.MODO_TERRAIN_CHANGE);
        // Joins the ids of every terrain present, so one id means exactly one terrain at a time.
        string Terreno() => string.Join("+", Todos<TerrainType>().Select(t => t.idAsociado));
        var vistos = new List<string> { Terreno() };
        for (int i = 0; i < 4; i++)
        {
            Esperar(10);
            vistos.Add(Terreno());
        }
        // Terrain 0 at start and after 10 s, then one step every 10 s up to 3.
        Assert.Equal(new[] { "0", "0", "1", "2", "3" }, vistos);
        // With revive off, death ends the run, and the terrain stays 3 through the next 10 s.
        PerkController.NO_REVIVIR = true;
        Jugador.OnTakeDamage(999);
        Esperar(10);
        Assert.Equal("3", Terreno());
    }

    // A page after 2, 6, 9 and 11 games, one a game in that order; -1: too few games; 4: all seen.
    [Theory]
    [InlineData(1, -1)] [InlineData(2, 0)] [InlineData(6, 1)] [InlineData(9, 2)] [InlineData(11, 3)] [InlineData(11, 4)]
    public void MiniTutorials(int partidas, int pagina)
    {
        string[] vistos = { "PowerUpMostrados", "MomiasMostradas", "NubesMostradas", "GiantZombieMostradas" };
        CloudVariables.vecesJugadas = partidas;
        // Pages before pagina are marked seen, so the run should show page pagina.
        foreach (string clave in vistos.Take(pagina))
            Guardar("CloudOnce." + clave, 1);
        Jugar(aterrizar: false);
        Esperar(0.1f);
        MiniTutorialController mini = De<MiniTutorialController>();
        if (pagina < 0 || pagina > 3)
        {
            // With too few games no panel opens; with all four seen the tutorial object no longer
            // exists.
            Assert.True(pagina < 0 ? !Abierto(mini.tutorialGameObject) : mini.tutorialGameObject == null);
            Assert.Equal(1, Time.timeScale);
            return;
        }
        GameObject[] paginas = { mini.powerUpGameObject, mini.momiaGameObject, mini.cloudGameObject, mini.giantZombieGameObject };
        // The content each page goes with must be switched on: drops, mummies, clouds or giants.
        bool[] desbloqueado = { De<PowerUpController>().dropearPowerUps, Enemigos.spawnMummy, Uno<CloudsControllers>().spawnearNubes,
            Enemigos.spawnGiantZombie };
        Assert.True(Abierto(paginas[pagina]) && Time.timeScale == 0);
        Assert.True(desbloqueado[pagina]);
        Orden("ok");
        Assert.False(Abierto(mini.tutorialGameObject));
        // Ok resumes time and stores the page's key as 1.
        Assert.Equal((1f, 1), (Time.timeScale, Leer("CloudOnce." + vistos[pagina])));
    }

    [Fact]
    public void FirstGameTutorial_23Steps_ThenANewGame()
    {
        // a mode other than the follow-up game's, as a menu may leave it
        Jugar(GameModeController.MODO_CRAZY, escena: "Tutorial", aterrizar: false);
        TutorialManager guia = Uno<TutorialManager>();
        Esperar(3.5f);
        // After 3.5 s the tutorial panel is open at step 0.
        Assert.True(Abierto(guia.TutorialGameObject) && guia.currentStep == 0);
        // each command, then the step it leads to (a wait "" for a step that comes on its own)
        string[] guion = { "tap", "move 1 0", "wait 1", "tap", "wait 2.2", "tap", "", "tap", "card 1", "wait 2.2", "tap", "tap",
            "tap", "tap", "", "perk 1", "tap", "ultimate", "wait 2.2", "tap", "tap" };
        // Step 16 is skipped: the perk command leads from 15 to 17.
        int[] pasos = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 17, 18, 19, 20, 21, 22 };
        for (int i = 0; i < guion.Length; i++)
        {
            Orden(guion[i]);
            // A step that comes on its own gets 8 s, one led by a command 0.3 s.
            Hasta(() => guia.currentStep == pasos[i], guion[i] == "" ? 8 : 0.3f);
            Esperar(0.25f);
            // the gun shoots between steps 6 and 7 only
            Assert.Equal(pasos[i] == 6, Gun.enabled);
            if (pasos[i] == 3)
                Orden("move 0 0");
        }
        Assert.Equal(1, Leer("CloudOnce.Tutorial"));
        Orden("tap");
        Esperar(0.1f);
        // The last tap leaves the tutorial for a game with a deck, in normal mode whatever mode
        // was set before.
        Assert.True(Uno<TutorialManager>() == null && Uno<DeckController>() != null);
        Assert.Equal(GameModeController.MODO_NORMAL, GameModeController.modoSeleccionado);
        Assert.Contains("Analytics: Tutorial {PasoTutorial=23}", Salida);
    }

    [Fact]
    public void PauseAndResume_AlsoWhenTheAppGoesToBackground()
    {
        Jugar();
        Orden("escape");
        Assert.True(Abierto(Juego.pauseMenuObject));
        float t = Time.timeSinceLevelLoad;
        Esperar(1);
        // Time since level load stays still while paused.
        Assert.Equal(t, Time.timeSinceLevelLoad);
        Orden("resume");
        Assert.True(!Abierto(Juego.pauseMenuObject) && Time.timeScale == 1);
        // The app going to the background opens the pause menu and stops time too.
        FrameLoop.SendApplicationPause(true);
        Assert.True(Abierto(Juego.pauseMenuObject) && Time.timeScale == 0);
        Orden("resume");
        // a pending talent choice stays frozen through a resume
        Juego.AumentarExperiencia(100);
        Esperar(6);
        Orden("escape");
        Orden("resume");
        Assert.True(Abierto(Juego.perkGroup) && Time.timeScale == 0);
    }

    [Fact]
    public void UpgradeStats_ReachTheNextRun()
    {
        Stat[] stats = Assets.Scripts.Engine.Data.CargarStats();
        // Stat 0 raised twice, stat 1 nine times, stat 3 once, stat 5 nine times.
        foreach (int id in new[] { 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 3, 5, 5, 5, 5, 5, 5, 5, 5, 5 })
            stats[id].AumentarNivel();
        // Two raises give level 3, so levels start at 1.
        Assert.Equal(3, Assets.Scripts.Engine.Data.CargarStats()[0].currentLevel);
        Arena();
        // health 100 + 20 of the character + 5 a level; speed 5 + 0.3 + 0.05 a level; cards every 3000 ms - 20 a level
        Assert.Equal((135f, 5.8f, 2800f), (Jugador.startingHealth, Jugador.speed, Uno<DeckController>().msBetweenCards));
        // the main gun's bullets carry the bought damage: 13 of the gun + 2 a level (level 2)
        EnemyIA zombie = Zombie(3, 0);
        Gun.shoot = true;
        Hasta(() => zombie.health < zombie.startingHealth, 2);
        // 13 + 2 × 2 = 17 damage.
        Assert.Equal(zombie.startingHealth - 17, zombie.health);
    }

    [Fact]
    public void CardAndPerkStores_ReachTheNextRun()
    {
        CardsSinlgeton tienda = CardsSinlgeton.Instance;
        // 16 cards are unlocked at the start.
        Assert.Equal(16, tienda.RecuperarCartasDesbloqueadas().Length);
        while (!tienda.EstanTodasLasCartasDesbloqueadas())
        {
            Card premio = tienda.RecuperarCartaDesbloqueadaAleatoria();
            // The random unlock never hands out an already unlocked card.
            Assert.False(premio.desbloqueado);
            premio.Desbloquear();
        }
        foreach (Card carta in tienda.cards)
            carta.AumentarNivel();
        CloudVariables.rank = 3;
        DataSingleton.Instance.ActualizarPerks();
        // With rank 3 the perk returned has a rankUnlock above 3.
        Assert.True(DataSingleton.Instance.RecuperarPerkDesbloqueadoAleatoria().rankUnlock > 3);

        FrameLoop.Reset();
        Escenas.Registrar();
        Jugar();
        // After the reset the next run reads back 22 unlocked cards and 38 unlocked perks.
        Assert.Equal(22, CardsSinlgeton.Instance.RecuperarCartasDesbloqueadas().Length);
        Assert.All(Cartas, c => Assert.Equal(2, c.GetComponentInChildren<CardTemplate>().currentLevel));
        Assert.Equal(38, DataSingleton.Instance.CantidadPerksDesbloqueados());
        Assert.Equal(38, DataSingleton.Instance.perks.Count(p => p.desbloqueado));
    }

    [Fact]
    public void MissionsStore_ThreeSlotsReplacedAndKept()
    {
        MissionsSingleton tienda = MissionsSingleton.Instance;
        Mission[] activas = tienda.RecuperarMissionesSeleccionadas();
        // Three missions hold slots 0, 1 and 2.
        Assert.Equal(new[] { 0, 1, 2 }, activas.Select(m => m.posicion).OrderBy(p => p));
        for (int i = 0; i < 20; i++)
        {
            // Twenty times, slot 1's mission is reset and a new one drawn for it, fresh and at 0.
            activas.Single(m => m.posicion == 1).ReiniciarMission();
            Mission nueva = tienda.RecuperarNuevaMision(1);
            Assert.True(nueva.activa && nueva.cantidadCompletada == 0);
            activas = tienda.RecuperarMissionesSeleccionadas();
            Assert.Equal(3, activas.Length);
            // missions about content not seen yet (power-ups, clouds, mummies, giants) are not offered
            Assert.DoesNotContain(activas, m => new[] { 0, 4, 8, 9 }.Contains(m.idMision));
        }
        string Huecos(Mission[] m) => string.Join(",", m.Select(x => x.idMision + "@" + x.posicion));
        string antes = Huecos(activas);
        FrameLoop.Reset();
        // After the reset the same missions sit in the same slots.
        Assert.Equal(antes, Huecos(MissionsSingleton.Instance.RecuperarMissionesSeleccionadas()));
    }

    [Fact]
    public void AchievementsOfARun_PaidUnlockedAndShownInTurn()
    {
        // Counters 0 and 2 start at 98, so this run's two kills and its death complete two
        // achievements, shown one after the other.
        Guardar("CloudOnce.LogroCantidadAlcanzada0", 98);
        Guardar("CloudOnce.LogroCantidadAlcanzada2", 98);
        Arena();
        Zombie(3, 0).OnTakeDamage(999);
        Zombie(3, 1).OnTakeDamage(999);
        PerkController.NO_REVIVIR = true;
        Jugador.OnTakeDamage(999);
        Esperar(0.3f);
        LogroPanel panel = De<LogrosController>().logroPanel;
        Assert.True(Abierto(panel.gameObject));
        Assert.Equal(("Don't Fear", "1000"), (panel.tituloText.text, panel.recompensaText.text));
        Orden("ok");
        Esperar(0.1f);
        Assert.Equal("Zombie Killer", panel.tituloText.text);
        Orden("ok");
        Esperar(0.1f);
        Assert.False(Abierto(panel.gameObject));
        Assert.Equal((1, 1), (Leer("CloudOnce.Achievement.Dontfear"), Leer("CloudOnce.Achievement.ZOMBIE_KILLER")));
        Assert.Equal(1, Leer("CloudOnce.LOGROESTADO0"));
        // 2000 is both rewards together, the first shown as 1000.
        Assert.Equal(De<ScoreController>().totalDinero + 2000, Dinero);
    }

    [Fact]
    public void AdsFlows_AndDailyCounters()
    {
        Jugar();
        AdsManager anuncios = De<AdsManager>();
        TextMeshProUGUI aviso = Uno<AnimatorUIManager>().toastText;
        // Today's date in the format used in the daily counter keys.
        string hoy = DateTime.Now.ToString("dd/MM/yy");
        int bien = 0, mal = 0;
        anuncios.OnAdFinishedOk += () => bien++;
        anuncios.OnAdKo += () => mal++;
        // the result of an ad comes when it closes, a frame later
        bool Anuncio(AdsManager.AdType tipo)
        {
            anuncios.adType = tipo;
            bool listo = anuncios.ShowRewardedAd();
            FrameLoop.RunFrame(Consola.Frame);
            return listo;
        }
        Guardar("VecesNotRewareded", 4);
        Assert.True(Anuncio(AdsManager.AdType.extraSkill));
        Anuncio(AdsManager.AdType.extraSkill);
        Anuncio(AdsManager.AdType.extraTalent);
        // Two extraSkill ads and one extraTalent: today's counters 2 and 1, VecesNotRewareded
        // cleared from 4, and three successes.
        Assert.Equal((2, 1, 0, 3), (Leer("CartasVistosHoy" + hoy), Leer("PerksVistosHoy" + hoy), Leer("VecesNotRewareded"), bien));
        Assert.Contains("Analytics: Anuncio Mostrado {TipoAnuncio=extraSkill}", Salida);
        // ad skipped, ad failed and ad none choose how the next ad ends.
        Orden("ad skipped");
        Anuncio(AdsManager.AdType.extraTalent);
        Assert.Equal("You Skipped the ad", aviso.text);
        Orden("ad failed");
        Anuncio(AdsManager.AdType.extraTalent);
        Assert.StartsWith("The ad failed", aviso.text);
        Orden("ad none");
        // With no ad available both show methods return false.
        Assert.False(Anuncio(AdsManager.AdType.extraTalent) || anuncios.ShowNotRewarededAd());
        Assert.StartsWith("Ad is not ready", aviso.text);
        // The skipped and failed ads are the two failures, and the perk counter stays at 1, so
        // only finished ads count.
        Assert.Equal((2, 1), (mal, Leer("PerksVistosHoy" + hoy)));
    }

    [Fact]
    public void AnalyticsEvents_GameStartDeathAndTheNextGame()
    {
        MissionsSingleton.Instance.missions.Single(m => m.idMision == 16).ActivarMission(0);
        Jugar();
        Assert.Contains("Analytics: Level Start {TimesPlayed=1}", Salida);
        PerkController.NO_REVIVIR = true;
        Jugador.OnTakeDamage(999);
        Esperar(0.3f);
        Assert.Contains("Analytics: Muerte Con Nivel {Nivel=1}", Salida);
        // No completion marker shows at this run's end.
        Assert.False(Juego.endGamePanelController.GetComponent<EndGamePanel>().misionCompletadaObject.activeSelf);
        Orden("restart");
        Esperar(0.1f);
        Assert.Contains("Analytics: Level Start {TimesPlayed=2}", Salida);
    }

    [Fact]
    public void GamepadCursor_MovesStaysOnScreenAndClicks()
    {
        Jugar();
        Orden("escape");
        JoystickCursor cursor = Uno<JoystickCursor>();
        Transform boton = Escenas.Botones["Reanudar"].transform;
        // The cursor image stays hidden until the pad is used.
        Assert.False(cursor.cursorImage.gameObject.activeSelf);
        Orden("pad 0 -1");
        // Moves the cursor down until it is at or below the resume button.
        Hasta(() => cursor.transform.position.y <= boton.position.y, 7);
        Orden("pad 0 0");
        Assert.True(cursor.cursorImage.gameObject.activeSelf);
        Orden("button");
        // The button press clicks what lies under the cursor, resuming the game.
        Assert.True(!Abierto(Juego.pauseMenuObject) && Time.timeScale == 1);
        ((RectTransform)cursor.transform).anchoredPosition = new Vector2(10, 500);
        Orden("pad -1 0");
        Esperar(1);
        Orden("pad 0 0");
        // From x 10, a second of left input stops the cursor at x 0.
        Assert.Equal(0, ((RectTransform)cursor.transform).anchoredPosition.x);
    }

    [Fact]
    public void CameraCloudsMusicSoundsAndAnimatorHooks()
    {
        Guardar("CloudOnce.NubesMostradas", 1);
        Arena();
        // the music fades in over its first 4 s
        AudioSource musica = Juego.musicAS;
        // The music starts between 0.2 and 0.5 volume and is full by 3 s later.
        Assert.InRange(musica.volume, 0.2f, 0.5f);
        Transform camara = Uno<CameraMoveTest>().transform;
        float z = camara.position.z;
        Orden("move 0 1");
        Esperar(1.5f);
        Orden("move 0 0");
        Esperar(1.5f);
        // The camera follows the forward move by more than 1.5 units and keeps a height of 8.
        Assert.True(camara.position.z < z - 1.5f);
        Assert.InRange(camara.position.y, 8, 8.1f);
        Assert.True(musica.volume > 0.99f);

        Hasta(() => Todos<CloudTrigger>().Length > 0, 15);
        // Puts the first cloud trigger on the commander; one entry is counted.
        Todos<CloudTrigger>()[0].transform.position = Jugador.transform.position;
        Esperar(0.1f);
        Assert.Equal(1, Cuentas.vecesEntradaANubes);

        De<PerkController>().ApplyPerk(25);
        // Perk 25 plays the clip named subida.
        Assert.Equal("subida", Juego.GetComponent<AudioSource>().lastPlayed.name);
        UiFX ui = Uno<UiFX>();
        ui.PlayTransitionCloseSound();
        Esperar(0.5f);
        Assert.Equal("cerrar", ui.GetComponent<AudioSource>().lastPlayed.name);

        EnemyIA zombie = Zombie(3, 0);
        Esperar(0.1f);
        Animator modelo = zombie.GetComponentInChildren<Animator>();
        modelo.SetBool("TakenDamage", true);
        zombie.OnTakeDamage(1);
        // A hit clears TakenDamage on a plain zombie.
        Assert.False(modelo.GetBool("TakenDamage"));
        EnemyIA gigante = Enemigo("SpawnGiantZombie", 3, 2);
        Esperar(0.1f);
        gigante.dontMove = true;
        gigante.OnTakeDamage(1);
        Esperar(0.1f);
        // A hit on the held giant writes an Exit line to the output.
        Assert.Contains("Exit", Salida.Split(Environment.NewLine));

        PerkController.NO_REVIVIR = true;
        Jugador.OnTakeDamage(999);
        Esperar(3.5f);
        // After death the death music plays.
        Assert.True(musica.clip.name == "musicaMuerte" && musica.isPlaying);
    }

    [Fact]
    public void AreaEffects_HitWithOrWithoutTheHitAnimation_AndSlow()
    {
        Arena();
        EnemyIA zombie = Zombie(3, 0);
        zombie.AumentarVidaMaximaYCurar(970);
        Esperar(0.05f);
        zombie.dontMove = true;
        Animator modelo = zombie.GetComponentInChildren<Animator>();
        // Places a prefab at the zombie's position.
        GameObject Poner(string prefab) => Object.Instantiate(Escenas.P(prefab), zombie.transform.position, Quaternion.identity);

        // the level bonus the cards hand on is EveryCardsEffect's (StaticSpawner, Novas); here what the areas do to an enemy
        GameObject orbe = Poner("OrbeEstatico");
        modelo.SetBool("TakenDamage", true);
        Esperar(0.1f);
        // The orb deals 8 (1000 to 992) and leaves TakenDamage set.
        Assert.Equal((992f, true), (zombie.health, modelo.GetBool("TakenDamage")));
        Object.Destroy(orbe);

        // the nova as the card makes it (Hit), then the two kinds that no card of the start makes
        foreach (ColliderScale.Type tipo in new[] { ColliderScale.Type.Hit, ColliderScale.Type.HitAnimation, ColliderScale.Type.Slow })
        {
            // Health is read before each nova so each kind's damage is measured alone.
            float vida = zombie.health;
            modelo.SetBool("TakenDamage", true);
            GameObject nova = Poner("Nova");
            nova.GetComponent<ColliderScale>().tipo = tipo;
            Esperar(0.1f);
            // the hit animation's state hook clears the flag
            Assert.Equal(tipo == ColliderScale.Type.Slow ? 0 : 15, vida - zombie.health);
            Assert.Equal(tipo != ColliderScale.Type.HitAnimation, modelo.GetBool("TakenDamage"));
            // Only Slow cuts speed from 1.2 to 0.7, back to 1.2 within 0.1 s after the nova is
            // destroyed.
            Assert.Equal(tipo == ColliderScale.Type.Slow ? 0.7f : 1.2f, zombie.navMeshAgent.speed, 3);
            Object.Destroy(nova);
            Esperar(0.1f);
            Assert.Equal(1.2f, zombie.navMeshAgent.speed, 3);
        }
    }
}
