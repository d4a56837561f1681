namespace SSJJ.Render
{
    /// <summary>
    /// Values of ClientEntityManager.observerMode that the third-person body checks. In view 1 the
    /// observer sees through the watched player's eyes (FirstPerson shows the hands then), so the
    /// watched player's own body is hidden; in view 2 the camera follows from behind and the body is
    /// shown.
    /// </summary>
    public enum ObserverType
    {
        FreeView = 1
    }
}
