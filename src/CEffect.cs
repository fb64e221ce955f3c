/// <summary>
/// Scene effect model (for example the weather's rain held by CWearth).
/// </summary>
public class CEffect : CEffectBase
{
}
