/// <summary>
/// Achievement tier. Completado is stored as -1; the tiers follow in order from 0.
/// </summary>
public enum EstadoLogro
{
    Completado = -1,
    Vacio,
    Bronce,
    Plata
}
