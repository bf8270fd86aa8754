// Stand-in for the configurator host: the base of every effect's properties.
namespace Ixtelin.Synapse3.EffectPropertiesBase
{
    public class EffectPropertiesBase
    {
        /// <summary>True when other is the same effect.</summary>
        public bool Compare(object other, bool compareAll)
        {
            return Equals(other);
        }
    }
}
