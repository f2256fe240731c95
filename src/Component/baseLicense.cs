using System;
using System.ComponentModel;
using System.Windows.Forms;

using SignalStudio.UI;

using Agilent.BasebandStudio.Licensing;

namespace SignalStudio.Component
{
	/// <summary>
	/// This class provide a wrapper around the LicensedFeatureAttribute Array
	/// and provides an other level of abstration from the fact tha Application
	/// from the interface with the base Leavel Licensing.
	/// 
	/// The Methods to override here are the constructor the provide a list of
	/// Licensed features for the program, and GetFeatures which simply returns
	/// this list.
	/// </summary>
	public abstract class baseLicense
	{
		/// <summary>
		/// Derived classes return their list of licensed features here.
		/// </summary>
		public abstract LicensedFeatureAttribute[] GetFeatures();

        /// <summary>
        /// Derived classes decide whether the given instrument type, serial number and address is
        /// licensed.
        /// </summary>
        public abstract bool IsLicenseValid(string InstType, string SerialNumber, string InstAddr);

        public abstract int WAVEFORM_TYPE { get; }
        public abstract string WFLICENSE_NAME { get; }
        public abstract bool IS_ESG_ONLY { get; }
    }
}
