/*
 * Serial settings for the engineering link, edited in a PropertyGrid and serialized to XML, with
 * separate change tracking for PortNo, RetryCount and Timeout. Each setter passes the value and
 * its bounds to RoundingRange, stores the pre-edit value in a nullable old field only on the first
 * change, and raises that property's changed event. IsModify compares the current values against
 * the stored ones, Commit forgets them, and Revert writes them back. Create builds a Serial link
 * on ModbusRTUProtocol with fixed line settings plus the tracked Timeout and RetryCount.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Xml.Serialization;
using RalveTor.Communicator;
using RalveTor.Communicator.Protocol;
using RalveTor.Controls;
using LH7Device.Properties;

namespace LH7Device.Config
{
    public class EngineerCommConfig : ICommunicationConfig
    {
        #region Properties

        #region Serial

        private int _portNo;
        /// <summary>
        /// Null means there has been no edit since construction or the last Commit; otherwise it
        /// holds the value from before the first edit.
        /// </summary>
        private int? _oldPortNo;

        [LocalizeCategory("Category_Serial")]
        [LocalizeDisplayName("Description_EngineerPortNo")]
        [LocalizeDescription("Property_EngineerPortNo")]
        [DefaultValue(1)]
        [Editor(typeof(SerialPortPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int PortNo
        {
            get { return this._portNo; }
            set
            {
                // An equal value returns early, so nothing is recorded and no event fires; the
                // comparison uses the raw value, before RoundingRange is applied.
                if (this._portNo == value) return;
                var param = value.RoundingRange(1, 255);
                // Only the first edit stores the old value: after 1 → 5 → 7 the stored value stays
                // 1, and Revert returns to 1.
                if (!this._oldPortNo.HasValue) this._oldPortNo = this._portNo;
                this._portNo = param;
                this.PortNoChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public bool IsPortNoChanged
        {
            get
            {
                if (!this._oldPortNo.HasValue) return false;
                // Editing back to the start value (1 → 5 → 1) leaves the old value stored but
                // reports no change.
                return !(this._portNo == this._oldPortNo.Value);
            }
        }

        [Browsable(false)]
        public event EventHandler PortNoChanged;

        /// <summary>
        /// Derived from PortNo, so it is left out of the XML; a PortNo of 3 gives "COM3".
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string PortName { get { return "COM" + this.PortNo.ToString(); } }
        #endregion

        #region protocol

        private int _retryCount;
        private int? _oldRetryCount;

        [LocalizeCategory("Category_Device")]
        [LocalizeDisplayName("Description_RetryCount")]
        [LocalizeDescription("Property_RetryCount")]
        [DefaultValue(3)]
        public int RetryCount
        {
            get { return this._retryCount; }
            set
            {
                if (this._retryCount == value) return;
                // Bounds 0 to 99 are passed to RoundingRange; the tracking follows the same
                // pattern as PortNo.
                var param = value.RoundingRange(0, 99);
                if (!this._oldRetryCount.HasValue) this._oldRetryCount = this._retryCount;
                this._retryCount = param;
                this.RetryCountChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public bool IsRetryCountChanged
        {
            get
            {
                if (!this._oldRetryCount.HasValue) return false;
                return !(this._retryCount == this._oldRetryCount.Value);
            }
        }

        [Browsable(false)]
        public event EventHandler RetryCountChanged;

        private int _timeout;
        private int? _oldTimeout;

        [LocalizeCategory("Category_Device")]
        [LocalizeDisplayName("Description_Timeout")]
        [LocalizeDescription("Property_Timeout")]
        [DefaultValue(500)]
        public int Timeout
        {
            get { return this._timeout; }
            set
            {
                if (this._timeout == value) return;
                // Bounds 200 to 99999 are passed to RoundingRange; the default of 500 lies inside
                // them.
                var param = value.RoundingRange(200, 99999);
                if (!this._oldTimeout.HasValue) this._oldTimeout = this._timeout;
                this._timeout = param;
                this.TimeoutChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public bool IsTimeoutChanged
        {
            get
            {
                if (!this._oldTimeout.HasValue) return false;
                return !(this._timeout == this._oldTimeout.Value);
            }
        }

        [Browsable(false)]
        public event EventHandler TimeoutChanged;

        #endregion

        #endregion

        #region Constructors

        public EngineerCommConfig()
        {
            // The fields are set directly so the defaults match the DefaultValue attributes
            // without recording old values or raising events.
            this._portNo = 1;
            this._oldPortNo = null;
                
            this._retryCount = 3;
            this._oldRetryCount = null;

            this._timeout = 500;
            this._oldTimeout = null;
        }
        #endregion

        #region Methods

        public bool IsModify()
        {
            //check modify
            if (this.IsPortNoChanged) return true;
            if (this.IsRetryCountChanged) return true;
            if (this.IsTimeoutChanged) return true;
            return false;
        }

        public void Commit()
        {
            this._oldPortNo = null;
            this._oldRetryCount = null;
            this._oldTimeout = null;
        }

        public void Revert()
        {
            // Revert writes the fields directly, so no changed events fire, and it leaves the old
            // values stored; IsModify then reports false because each current value equals its
            // stored one.
            if (this._oldPortNo.HasValue)
            {
                this._portNo = this._oldPortNo.Value;
            }
            if (this._oldRetryCount.HasValue)
            {
                this._retryCount = this._oldRetryCount.Value;
            }
            if (this._oldTimeout.HasValue)
            {
                this._timeout = this._oldTimeout.Value;
            }
        }

        public ICommunication Create() => this.Create(this.PortName);

        public ICommunication Create(string portName)
        {
            //make LH7 Engineer communication
            var protocol = new ModbusRTUProtocol();
            // Baud rate, parity, data bits and stop bits are fixed here; only the port, Timeout
            // and RetryCount come from the settings.
            var baud = 38400;
            var parity = Parity.None;
            var dataBits = 8;
            var stopBits = StopBits.One;
            return new Serial(protocol, portName, baud, parity, dataBits, stopBits, this.Timeout, this.RetryCount) { MaxDataCount = 50 };
        }

        #endregion
    }
}
