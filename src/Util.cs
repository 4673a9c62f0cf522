public static class Util
{
    /// <summary>
    /// That percentage of the number, rounded down: 40% of 18 gives 7.
    /// </summary>
    public static int DevolverNumeroPorPorcentaje(int numero, int porcentaje)
    {
        return numero * porcentaje / 100;
    }
}
