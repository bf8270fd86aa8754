// Stand-in for the configurator host: the base of the effect settings applied to LEDs.
namespace Ixtelin.Synapse3.EffectPropertiesBase
{
    public class EffectPropertiesBase
    {
        public virtual bool Compare(object effect, bool compareColors = true)
        {
            return Equals(effect);
        }
    }
}
