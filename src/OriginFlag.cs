// Names are parsed from the table's Flag column.
public enum OriginFlag
{
    None,
    Belgium,
    France,
    Spain
}
