/// <summary>
/// Interface exposing a node's number both as an int and as a string.
/// </summary>
internal interface INumberedNode
{
    int NodeNumber { get; }
    string StringNodeNumber { get; }
}
