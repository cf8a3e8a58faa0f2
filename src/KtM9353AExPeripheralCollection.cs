/*
 * Wraps the bridge peripheral collection as a repeated-capability collection of
 * KtM9353AExPeripheral nodes and also exposes one typed node per peripheral device kind. The
 * constructor builds those twelve nodes once, each with this collection as its parent and the
 * matching bridge member as its object, so they live as long as the collection. Count is read from
 * the bridge object on every access.
 */
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExPeripheralCollection : KapiCollectionRepeatedCapability<KtM9353AExPeripheral>
    {
        /// <summary>
        /// The base constructor runs first, so CppApi can already resolve the bridge object when
        /// the typed nodes are built below.
        /// </summary>
        internal KtM9353AExPeripheralCollection(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
			// Each node gets an empty name and this collection as parent, and wraps the bridge
			// member whose name ends in an underscore.
			this.Spi = new KtM9353AExPeripheralCollectionSpi("", this, CppApi.Spi_);
			this.Pca9555 = new KtM9353AExPeripheralCollectionPca9555("", this, CppApi.Pca9555_);
			this.Maxim1031 = new KtM9353AExPeripheralCollectionMaxim1031("", this, CppApi.Maxim1031_);
			this.Max6627 = new KtM9353AExPeripheralCollectionMax6627("", this, CppApi.Max6627_);
			this.Ltc3880 = new KtM9353AExPeripheralCollectionLtc3880("", this, CppApi.Ltc3880_);
			this.Ltc2622Trac = new KtM9353AExPeripheralCollectionLtc2622Trac("", this, CppApi.Ltc2622Trac_);
			this.Ltc2622Clock = new KtM9353AExPeripheralCollectionLtc2622Clock("", this, CppApi.Ltc2622Clock_);
			this.Adg738 = new KtM9353AExPeripheralCollectionAdg738("", this, CppApi.Adg738_);
			this.Adg1414 = new KtM9353AExPeripheralCollectionAdg1414("", this, CppApi.Adg1414_);
			this.Ad9520 = new KtM9353AExPeripheralCollectionAd9520("", this, CppApi.Ad9520_);
			this.Ad5312 = new KtM9353AExPeripheralCollectionAd5312("", this, CppApi.Ad5312_);
			this.I2C = new KtM9353AExPeripheralCollectionI2C("", this, CppApi.I2C_);
		}


		/// <summary>
		/// The private setters mean these nodes are set only in the constructor and keep the same
		/// instances afterwards.
		/// </summary>
		public KtM9353AExPeripheralCollectionSpi Spi { get; private set; }
		
		public KtM9353AExPeripheralCollectionPca9555 Pca9555 { get; private set; }
		
		public KtM9353AExPeripheralCollectionMaxim1031 Maxim1031 { get; private set; }
		
		public KtM9353AExPeripheralCollectionMax6627 Max6627 { get; private set; }
		
		public KtM9353AExPeripheralCollectionLtc3880 Ltc3880 { get; private set; }
		
		public KtM9353AExPeripheralCollectionLtc2622Trac Ltc2622Trac { get; private set; }
		
		public KtM9353AExPeripheralCollectionLtc2622Clock Ltc2622Clock { get; private set; }
		
		public KtM9353AExPeripheralCollectionAdg738 Adg738 { get; private set; }
		
		public KtM9353AExPeripheralCollectionAdg1414 Adg1414 { get; private set; }
		
		public KtM9353AExPeripheralCollectionAd9520 Ad9520 { get; private set; }
		
		public KtM9353AExPeripheralCollectionAd5312 Ad5312 { get; private set; }
		
		public KtM9353AExPeripheralCollectionI2C I2C { get; private set; }

		
        /// <summary>
        /// Public property: Count
        /// Returns the number of instances.
        /// </summary>
        public int Count
        {
            // Asked of the bridge each time, not cached.
            get { return CppApi.Count;  }
        }
        /// <summary>
        /// Reads the object kept in _cppApiObject, typed as the bridge peripheral collection; every
        /// sub-node created above is built from one of its members.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollection CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollection; } }

    }
}
