// Names are parsed from the table's DataType column.
public enum DataType
{
    None,
    Map,
    Nutriscore,
    Logo,
    DoubleIcon,
    Season
}
