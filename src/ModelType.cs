/// <summary>
/// Kind of model a walker carries.
/// </summary>
public enum ModelType
{
    MODEL = 0,
}
