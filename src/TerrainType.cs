using UnityEngine;

/// <summary>
/// One in each terrain scene: idAsociado is the scene's index for EscenarioController (0 Desierto,
/// 1 Forest, 2 Ciudad, 3 Pozo).
/// </summary>
public class TerrainType : MonoBehaviour
{
    public int idAsociado;
}
