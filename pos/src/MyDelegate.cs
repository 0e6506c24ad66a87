namespace pos
{
    /// <summary>
    /// The type of sp_list.MyEvent, which nothing raises.
    /// </summary>
    public delegate void MyDelegate();
}
