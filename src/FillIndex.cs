/// <summary>
/// Holds a letter string with an index and a boolean state, all set through the constructor.
/// </summary>
internal class FillIndex
{
    public int index = 1;
    public string letterStr;
    public bool state;
    public FillIndex(int _index, string _letterStr, bool _state)
    {
        this.index = _index;
        this.state = _state;
        this.letterStr = _letterStr;
    }
}
