namespace SSJJ.Battle
{
    /// <summary>
    /// Step numbers of the newbie guide that other classes compare with NewBieController3.Step.
    /// </summary>
    public static class NewBieConstant2
    {
        public static class Step
        {
            public const int Step_100 = 100;
        }
    }
}
