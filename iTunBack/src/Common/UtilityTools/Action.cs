namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 无参数无返回值的委托
    /// </summary>
    public delegate void Action();
}
