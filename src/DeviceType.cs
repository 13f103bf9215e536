/// <summary>
/// The layout kind, Phone or Tablet, that Host.Show prints.
/// </summary>
public enum DeviceType
{
    Phone,
    Tablet
}
