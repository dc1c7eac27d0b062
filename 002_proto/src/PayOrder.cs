/*
 * Payment order message: platform, order and product ids, currency type and amount, each optional
 * and defaulting to its field initializer.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
    [Serializable, ProtoContract(Name = @"PayOrder")]
    
    public class PayOrder : IExtensible
    {
        private IExtension extensionObject;
        
        /// <summary>
        /// The default here is an EPayPlat member rather than zero: an order for PAY_PLAT_IOS is
        /// left off the wire, and a reader with no tag 1 restores PAY_PLAT_IOS from this
        /// initializer. The initializer and DefaultValue must stay equal, or that platform would
        /// not read back as written.
        /// </summary>
        private EPayPlat _pay_plat = EPayPlat.PAY_PLAT_IOS;
        [DefaultValue(EPayPlat.PAY_PLAT_IOS)]
        [ProtoMember(1, IsRequired = false, Name = @"pay_plat", DataFormat = DataFormat.TwosComplement)]
        public EPayPlat pay_plat
        {
            get { return _pay_plat; }
            set { _pay_plat = value; }
        }
        
        private string _order_id = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"order_id", DataFormat = DataFormat.Default)]
        public string order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
        
        private string _product_id = "";
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"product_id", DataFormat = DataFormat.Default)]
        public string product_id
        {
            get { return _product_id; }
            set { _product_id = value; }
        }
        
        private string _currency_type = "";
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"currency_type", DataFormat = DataFormat.Default)]
        public string currency_type
        {
            get { return _currency_type; }
            set { _currency_type = value; }
        }
        
        /// <summary>
        /// currency_amount is a plain int with no unit or scale given in this code; a negative
        /// amount takes ten bytes as a varint.
        /// </summary>
        private int _currency_amount = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name = @"currency_amount", DataFormat = DataFormat.TwosComplement)]
        public int currency_amount
        {
            get { return _currency_amount; }
            set { _currency_amount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
