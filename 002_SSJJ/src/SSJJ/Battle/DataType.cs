namespace SSJJ.Battle
{
    /// <summary>
    /// Stat event ids of the newbie guide sent with AnalyzeManager.SendStatEvent; the guide's later
    /// steps send 201 (load finished) to 210 (guide finished), so entering the guide's loading is
    /// 200.
    /// </summary>
    public static class DataType
    {
        public const int ENTER_NEWER1_LOAD = 200;
    }
}
