/*
 * Base for per-network mediation settings: subclasses fill Extras with string pairs and name the
 * class that the network builds from them on Android and on iOS.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        public MediationExtras()
        {
            // Created here so Extras is never null for subclasses that only add entries; the
            // protected setter still lets them replace the map.
            this.Extras = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the network extras.
        /// </summary>
        /// <value>The extras.</value>
        public Dictionary<string, string> Extras { get; protected set; }

        /// <summary>
        /// Gets extra object type that the mediation network creates at runtime
        /// on Android devices.
        /// </summary>
        /// <value>The extras name of the class that the currently running 
        /// mediation network sets up.</value>
        public abstract string AndroidMediationExtraBuilderClassName { get; }

        /// <summary>
        /// Gets extra object type that the mediation network creates at runtime
        /// on iOS devices.
        /// </summary>
        /// <value>The extras name of the class that the currently running 
        /// mediation network sets up.</value>
        public abstract string IOSMediationExtraBuilderClassName { get; }
    }
}
