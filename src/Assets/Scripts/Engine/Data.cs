/*
 * Builds the fixed table of upgradeable stats. CargarStats makes one Stat for each id from 0 up to
 * totalStats. CargarStat sets up the Stat's cloud value and level, then fills its cost and value
 * constants from a per-id switch. Each Stat then recomputes its derived values once those
 * constants are in place.
 */
using Assets.Scripts.Engine;
using CloudOnce;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Scripts.Engine
{
    public class Data {

        /// <summary>
        /// Controls how many ids CargarStats asks for. Ids 0 to 10 each have their own case below.
        /// Raising this value sends the extra ids to the default case.
        /// </summary>
        public static int totalStats = 11;

        /// <summary>
        /// Returns the stats in id order, so index i of the array holds the Stat whose idStat is i.
        /// </summary>
        public static Stat[] CargarStats() {
            List<Stat> stats = new List<Stat>();
            for(int i = 0; i < totalStats; i++) {
                stats.Add(CargarStat(i));
            }
            return stats.ToArray();
        }

        /// <summary>
        /// Every stat gets maxLevel 10 whatever its id. The per-id constants are set only after
        /// CrearCloudInt and ActualizarNivel have run.
        /// </summary>
        static private Stat CargarStat(int idStat) {
            Stat stat = new Stat();

            stat.idStat = idStat;
            // Both calls come before the switch, so the default case reads stat.currentLevel in
            // whatever state these calls leave it.
            stat.CrearCloudInt();
            stat.ActualizarNivel();
            stat.maxLevel = 10;

            switch (idStat) {
                case 0:
                    stat.costeBase = 900;
                    stat.factorCoste = 200;
                    stat.valorBase = 160;
                    stat.valorPorNivel = 5;
                    stat.textoBase = "HP";
                    break;
                case 1:
                    stat.costeBase = 700;
                    stat.factorCoste = 150;
                    stat.valorBase = 1.50f;
                    stat.valorPorNivel = 0.05f;
                    stat.textoBase = "Speed";
                    break;
                case 2:
                    stat.costeBase = 700;
                    stat.factorCoste = 250;
                    stat.valorBase = 0.71f;
                    stat.valorPorNivel = 0.015f;
                    stat.textoBase = "Shot speed";
                    break;
                case 3:
                    stat.costeBase = 900;
                    stat.factorCoste = 250;
                    stat.valorBase = 35;
                    stat.valorPorNivel = 2;
                    stat.textoBase = "Bullet Damage";
                    break;
                case 4:
                    stat.costeBase = 500;
                    stat.factorCoste = 100;
                    stat.valorBase = 1;
                    stat.valorPorNivel = 0.01f;
                    stat.textoBase = "Buleet Travel Speed";
                    break;
                case 5:
                    stat.costeBase = 1300;
                    stat.factorCoste = 200;
                    stat.valorBase = 3000;
                    stat.valorPorNivel = 20;
                    stat.textoBase = "Skill Recharge Time";
                    break;
                case 6:
                    stat.costeBase = 1800;
                    stat.factorCoste = 300;
                    stat.valorBase = 1;
                    stat.valorPorNivel = 1;
                    stat.textoBase = "Critical Chance";
                    break;
                case 7:
                    stat.costeBase = 1600;
                    stat.factorCoste = 300;
                    stat.valorBase = 150;
                    stat.valorPorNivel = 10;
                    stat.textoBase = "Critical Damage";
                    break;
                case 8:
                    stat.costeBase = 800;
                    stat.factorCoste = 300;
                    stat.valorBase = 5;
                    stat.valorPorNivel = 0.5f;
                    stat.textoBase = "Power Up Chance";
                    break;
                case 9:
                    stat.costeBase = 900;
                    stat.factorCoste = 500;
                    stat.valorBase = 100;
                    stat.valorPorNivel = 1;
                    stat.textoBase = "Exp Earned";
                    break;
                case 10:
                    stat.costeBase = 800;
                    stat.factorCoste = 150;
                    stat.valorBase = 100;
                    stat.valorPorNivel = 1;
                    stat.textoBase = "Damage Taken";
                    break;
                // Only ids outside 0 to 10 reach this case. Its base value grows with the current
                // level, for example currentLevel 3 gives 3*10 + 50 = 80, and unlike the other
                // cases it also sets valorAnadido.
                default:
                    stat.costeBase = 3000;
                    stat.factorCoste = 250;
                    stat.valorBase = (stat.currentLevel*10) + 50;
                    stat.valorPorNivel = 10;
                    stat.valorAnadido = 50;
                    stat.textoBase = String.Empty;
                    break;

            }
            // Runs last so that it sees the constants chosen by the switch.
            stat.recargarValores();
            return stat;
        }






    }
}
