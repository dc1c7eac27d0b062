/*
 * Defines the X_FleePunish record: two integers, desciption and param. The record registers with
 * ReaL.ProtocolBroker through a Factory that is set once by Factory.Init, and it moves in and out
 * of packets with the static Write and Read. Write and Read both keep desciption before param.
 */
using System;
namespace TBL.X_FleePunish {
	public partial class Data {
		public class Values:ReaL.Protocol
		{
			public Int32 desciption;
			public Int32 param;
			public class Factory:ReaL.ProtocolFactory
			{
				public Factory()
				{
				}
				public static Factory selfInstance = null;
				public static void Init()
				{
					// The guard lets Init run any number of times while registering only once;
					// Instance returns null until the first call.
					if(selfInstance!=null)
					{
						return;
					}
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_FleePunish",0,new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.X_FleePunish.Data";
				}
				public override ReaL.Protocol Create(){
					return new TBL.X_FleePunish.Data.Values();
				}
			}
			public Values():base(){
			}
			public override ReaL.Protocol Create(){
				return new TBL.X_FleePunish.Data.Values();
			}
			public override string repository_id()
			{
				return "TBL.X_FleePunish.Data";
			}
			public override void Init()
			{
				Init(this);
			}
			public static void Init(Values self)
			{
				self.desciption = (Int32)0;
				self.param = (Int32)0;
			}
			public override ReaL.ProtocolFactory factoryObject(){
				return TBL.X_FleePunish.Data.Values.Factory.Instance();
			}
			public void CopyFrom(Values arg)
			{
				this.desciption = arg.desciption;
				this.param = arg.param;
			}
			public bool Compare(Values arg)
			{
				// &= compares both fields; the result is true only when desciption and param are
				// both equal.
				bool ret = true;
				ret &= this.desciption == arg.desciption;
				ret &= this.param == arg.param;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				// The Protocol-level part goes first, then the two fields from Write.
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				// A local reference lets this record be passed by ref, and Read fills its two
				// fields.
				TBL.X_FleePunish.Data.Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(ReaL.Packet packet, TBL.X_FleePunish.Data.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.desciption);
				ReaL.Protocol.Write(packet, arg.param);
			}
			/// <summary>
			/// Reads desciption then param, matching Write; swapping either order would exchange
			/// the two values.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref TBL.X_FleePunish.Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.desciption);
				ReaL.Protocol.Read(packet, ref arg.param);
			}
		}

	}
}
