public class BaseData
{
    int _id;
    /// <summary>
    /// Readable by anyone, but only this class and its subclasses can assign it.
    /// </summary>
    public int id
    {
        get { return _id; }
        protected set { _id = value; }
    }
}
