/*
 * Holds one table of rows, each an id plus 79 parallel item_id and item_num integer pairs, and
 * moves those rows between an Excel sheet, shared in-memory lookups and a packet stream. ExcelLoad
 * parses the sheet named "Data" into Values objects and hands each one to Add, which fills the
 * static list and map that the rest of the class reads. WriteFile then serializes every listed row
 * through Values.WritePacket into a stream. Values also plugs into the ReaL protocol layer, and
 * its nested Factory must be registered through Factory.Init before factoryObject returns anything
 * but null.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Package
{
	/// <summary>
	/// Outer holder for the row type and for the process-wide table built from it; the table
	/// members are static, so every caller shares one list and one map.
	/// </summary>
	public class Data
	{
		#region Define
		/// <summary>
		/// One table row that the ReaL protocol layer can create, reset, copy, compare and move
		/// through packets; it also carries the standard serializable attribute.
		/// </summary>
		[System.SerializableAttribute()]
		public class Values : ReaL.Protocol
		{
			/// <summary>
			/// Key of the row; Add uses it as the map key, and ExcelLoad reads it from column 0 of
			/// each data row.
			/// </summary>
			public int id;
			/// <summary>
			/// Fixed at 79 slots, paired index by index with item_num; CopyFrom, Compare and
			/// ExcelLoad all index slots 0 to 78 directly, so they need at least 79 elements.
			/// </summary>
			public int[] item_id = new int[79];
			/// <summary>
			/// Counterpart of item_id at the same index: slot k of both arrays describes one pair,
			/// and ExcelLoad reads them from adjacent sheet columns.
			/// </summary>
			public int[] item_num = new int[79];
			
			/// <summary>
			/// Leaves the field initializers to set id to 0 and allocate both 79-slot arrays, so a
			/// fresh instance is already in the same state Init produces.
			/// </summary>
			public Values()
			{}
			
			/// <summary>
			/// Instance-level factory hook for the protocol layer; like Factory.Create it returns a
			/// brand-new default row and never touches this instance.
			/// </summary>
			public override ReaL.Protocol Create()
			{
				return new TBL.X_Package.Data.Values();
			}
			
			/// <summary>
			/// Returns the same identifier string as Factory.repository_id, so the row and its
			/// factory report one identity to the protocol layer.
			/// </summary>
			public override string repository_id()
			{
				return "TBL.X_Package.Data";
			}
			
			/// <summary>
			/// Forwards to the static overload so the reset logic lives in one place and can also
			/// be applied to any instance without a virtual call.
			/// </summary>
			public override void Init()
			{
				Init(this);
			}
			/// <summary>
			/// Restores a row to its default state: id back to 0 and both arrays replaced by new
			/// zero-filled 79-slot arrays.
			/// </summary>
			public static void Init(TBL.X_Package.Data.Values self)
			{
				self.id = 0;
				// Allocates new arrays rather than clearing the old ones, so any code still
				// holding the previous array references keeps the old values untouched.
				self.item_id = new int[79];
				self.item_num = new int[79];
			}
			
			/// <summary>
			/// Reads the static singleton, so it yields null until Factory.Init has run once;
			/// callers relying on a factory must make sure that registration happened first.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject()
			{
				return TBL.X_Package.Data.Values.Factory.Instance();
			}
			
			/// <summary>
			/// Copies id and all 79 pairs element by element into this row's own arrays, so
			/// afterwards the two rows share no array and later edits to either stay separate. Both
			/// rows' arrays need at least 79 slots or an index exception is thrown partway through
			/// the copy.
			/// </summary>
			public void CopyFrom(TBL.X_Package.Data.Values arg)
			{
				// The key is copied first; if a later array index fails, this row is left with the
				// new id but only some of the new pairs.
				this.id = arg.id;
				// The pairs are copied in interleaved order, item_id then item_num for each index
				// from 0 up to 78.
				this.item_id[0] = arg.item_id[0];
				this.item_num[0] = arg.item_num[0];
				this.item_id[1] = arg.item_id[1];
				this.item_num[1] = arg.item_num[1];
				this.item_id[2] = arg.item_id[2];
				this.item_num[2] = arg.item_num[2];
				this.item_id[3] = arg.item_id[3];
				this.item_num[3] = arg.item_num[3];
				this.item_id[4] = arg.item_id[4];
				this.item_num[4] = arg.item_num[4];
				this.item_id[5] = arg.item_id[5];
				this.item_num[5] = arg.item_num[5];
				this.item_id[6] = arg.item_id[6];
				this.item_num[6] = arg.item_num[6];
				this.item_id[7] = arg.item_id[7];
				this.item_num[7] = arg.item_num[7];
				this.item_id[8] = arg.item_id[8];
				this.item_num[8] = arg.item_num[8];
				this.item_id[9] = arg.item_id[9];
				this.item_num[9] = arg.item_num[9];
				this.item_id[10] = arg.item_id[10];
				this.item_num[10] = arg.item_num[10];
				this.item_id[11] = arg.item_id[11];
				this.item_num[11] = arg.item_num[11];
				this.item_id[12] = arg.item_id[12];
				this.item_num[12] = arg.item_num[12];
				this.item_id[13] = arg.item_id[13];
				this.item_num[13] = arg.item_num[13];
				this.item_id[14] = arg.item_id[14];
				this.item_num[14] = arg.item_num[14];
				this.item_id[15] = arg.item_id[15];
				this.item_num[15] = arg.item_num[15];
				this.item_id[16] = arg.item_id[16];
				this.item_num[16] = arg.item_num[16];
				this.item_id[17] = arg.item_id[17];
				this.item_num[17] = arg.item_num[17];
				this.item_id[18] = arg.item_id[18];
				this.item_num[18] = arg.item_num[18];
				this.item_id[19] = arg.item_id[19];
				this.item_num[19] = arg.item_num[19];
				this.item_id[20] = arg.item_id[20];
				this.item_num[20] = arg.item_num[20];
				this.item_id[21] = arg.item_id[21];
				this.item_num[21] = arg.item_num[21];
				this.item_id[22] = arg.item_id[22];
				this.item_num[22] = arg.item_num[22];
				this.item_id[23] = arg.item_id[23];
				this.item_num[23] = arg.item_num[23];
				this.item_id[24] = arg.item_id[24];
				this.item_num[24] = arg.item_num[24];
				this.item_id[25] = arg.item_id[25];
				this.item_num[25] = arg.item_num[25];
				this.item_id[26] = arg.item_id[26];
				this.item_num[26] = arg.item_num[26];
				this.item_id[27] = arg.item_id[27];
				this.item_num[27] = arg.item_num[27];
				this.item_id[28] = arg.item_id[28];
				this.item_num[28] = arg.item_num[28];
				this.item_id[29] = arg.item_id[29];
				this.item_num[29] = arg.item_num[29];
				this.item_id[30] = arg.item_id[30];
				this.item_num[30] = arg.item_num[30];
				this.item_id[31] = arg.item_id[31];
				this.item_num[31] = arg.item_num[31];
				this.item_id[32] = arg.item_id[32];
				this.item_num[32] = arg.item_num[32];
				this.item_id[33] = arg.item_id[33];
				this.item_num[33] = arg.item_num[33];
				this.item_id[34] = arg.item_id[34];
				this.item_num[34] = arg.item_num[34];
				this.item_id[35] = arg.item_id[35];
				this.item_num[35] = arg.item_num[35];
				this.item_id[36] = arg.item_id[36];
				this.item_num[36] = arg.item_num[36];
				this.item_id[37] = arg.item_id[37];
				this.item_num[37] = arg.item_num[37];
				this.item_id[38] = arg.item_id[38];
				this.item_num[38] = arg.item_num[38];
				this.item_id[39] = arg.item_id[39];
				this.item_num[39] = arg.item_num[39];
				this.item_id[40] = arg.item_id[40];
				this.item_num[40] = arg.item_num[40];
				this.item_id[41] = arg.item_id[41];
				this.item_num[41] = arg.item_num[41];
				this.item_id[42] = arg.item_id[42];
				this.item_num[42] = arg.item_num[42];
				this.item_id[43] = arg.item_id[43];
				this.item_num[43] = arg.item_num[43];
				this.item_id[44] = arg.item_id[44];
				this.item_num[44] = arg.item_num[44];
				this.item_id[45] = arg.item_id[45];
				this.item_num[45] = arg.item_num[45];
				this.item_id[46] = arg.item_id[46];
				this.item_num[46] = arg.item_num[46];
				this.item_id[47] = arg.item_id[47];
				this.item_num[47] = arg.item_num[47];
				this.item_id[48] = arg.item_id[48];
				this.item_num[48] = arg.item_num[48];
				this.item_id[49] = arg.item_id[49];
				this.item_num[49] = arg.item_num[49];
				this.item_id[50] = arg.item_id[50];
				this.item_num[50] = arg.item_num[50];
				this.item_id[51] = arg.item_id[51];
				this.item_num[51] = arg.item_num[51];
				this.item_id[52] = arg.item_id[52];
				this.item_num[52] = arg.item_num[52];
				this.item_id[53] = arg.item_id[53];
				this.item_num[53] = arg.item_num[53];
				this.item_id[54] = arg.item_id[54];
				this.item_num[54] = arg.item_num[54];
				this.item_id[55] = arg.item_id[55];
				this.item_num[55] = arg.item_num[55];
				this.item_id[56] = arg.item_id[56];
				this.item_num[56] = arg.item_num[56];
				this.item_id[57] = arg.item_id[57];
				this.item_num[57] = arg.item_num[57];
				this.item_id[58] = arg.item_id[58];
				this.item_num[58] = arg.item_num[58];
				this.item_id[59] = arg.item_id[59];
				this.item_num[59] = arg.item_num[59];
				this.item_id[60] = arg.item_id[60];
				this.item_num[60] = arg.item_num[60];
				this.item_id[61] = arg.item_id[61];
				this.item_num[61] = arg.item_num[61];
				this.item_id[62] = arg.item_id[62];
				this.item_num[62] = arg.item_num[62];
				this.item_id[63] = arg.item_id[63];
				this.item_num[63] = arg.item_num[63];
				this.item_id[64] = arg.item_id[64];
				this.item_num[64] = arg.item_num[64];
				this.item_id[65] = arg.item_id[65];
				this.item_num[65] = arg.item_num[65];
				this.item_id[66] = arg.item_id[66];
				this.item_num[66] = arg.item_num[66];
				this.item_id[67] = arg.item_id[67];
				this.item_num[67] = arg.item_num[67];
				this.item_id[68] = arg.item_id[68];
				this.item_num[68] = arg.item_num[68];
				this.item_id[69] = arg.item_id[69];
				this.item_num[69] = arg.item_num[69];
				this.item_id[70] = arg.item_id[70];
				this.item_num[70] = arg.item_num[70];
				this.item_id[71] = arg.item_id[71];
				this.item_num[71] = arg.item_num[71];
				this.item_id[72] = arg.item_id[72];
				this.item_num[72] = arg.item_num[72];
				this.item_id[73] = arg.item_id[73];
				this.item_num[73] = arg.item_num[73];
				this.item_id[74] = arg.item_id[74];
				this.item_num[74] = arg.item_num[74];
				this.item_id[75] = arg.item_id[75];
				this.item_num[75] = arg.item_num[75];
				this.item_id[76] = arg.item_id[76];
				this.item_num[76] = arg.item_num[76];
				this.item_id[77] = arg.item_id[77];
				this.item_num[77] = arg.item_num[77];
				this.item_id[78] = arg.item_id[78];
				this.item_num[78] = arg.item_num[78];
			}
			
			/// <summary>
			/// Field-by-field equality over id and every one of the 79 pairs; it returns true only
			/// when all 159 integers match. Array identity is not considered, so two rows with
			/// separate arrays holding the same values compare equal.
			/// </summary>
			public bool Compare(TBL.X_Package.Data.Values arg)
			{
				// Starts true and is ANDed with each comparison, so one mismatch anywhere makes
				// the final result false.
				bool isEqual = true;
				// The non-short-circuit &= means every comparison still runs after a mismatch; for
				// example a differing id at the start still leads to all 158 array comparisons
				// being evaluated.
				isEqual &= this.id == arg.id;
				isEqual &= this.item_id[0] == arg.item_id[0];
				isEqual &= this.item_num[0] == arg.item_num[0];
				isEqual &= this.item_id[1] == arg.item_id[1];
				isEqual &= this.item_num[1] == arg.item_num[1];
				isEqual &= this.item_id[2] == arg.item_id[2];
				isEqual &= this.item_num[2] == arg.item_num[2];
				isEqual &= this.item_id[3] == arg.item_id[3];
				isEqual &= this.item_num[3] == arg.item_num[3];
				isEqual &= this.item_id[4] == arg.item_id[4];
				isEqual &= this.item_num[4] == arg.item_num[4];
				isEqual &= this.item_id[5] == arg.item_id[5];
				isEqual &= this.item_num[5] == arg.item_num[5];
				isEqual &= this.item_id[6] == arg.item_id[6];
				isEqual &= this.item_num[6] == arg.item_num[6];
				isEqual &= this.item_id[7] == arg.item_id[7];
				isEqual &= this.item_num[7] == arg.item_num[7];
				isEqual &= this.item_id[8] == arg.item_id[8];
				isEqual &= this.item_num[8] == arg.item_num[8];
				isEqual &= this.item_id[9] == arg.item_id[9];
				isEqual &= this.item_num[9] == arg.item_num[9];
				isEqual &= this.item_id[10] == arg.item_id[10];
				isEqual &= this.item_num[10] == arg.item_num[10];
				isEqual &= this.item_id[11] == arg.item_id[11];
				isEqual &= this.item_num[11] == arg.item_num[11];
				isEqual &= this.item_id[12] == arg.item_id[12];
				isEqual &= this.item_num[12] == arg.item_num[12];
				isEqual &= this.item_id[13] == arg.item_id[13];
				isEqual &= this.item_num[13] == arg.item_num[13];
				isEqual &= this.item_id[14] == arg.item_id[14];
				isEqual &= this.item_num[14] == arg.item_num[14];
				isEqual &= this.item_id[15] == arg.item_id[15];
				isEqual &= this.item_num[15] == arg.item_num[15];
				isEqual &= this.item_id[16] == arg.item_id[16];
				isEqual &= this.item_num[16] == arg.item_num[16];
				isEqual &= this.item_id[17] == arg.item_id[17];
				isEqual &= this.item_num[17] == arg.item_num[17];
				isEqual &= this.item_id[18] == arg.item_id[18];
				isEqual &= this.item_num[18] == arg.item_num[18];
				isEqual &= this.item_id[19] == arg.item_id[19];
				isEqual &= this.item_num[19] == arg.item_num[19];
				isEqual &= this.item_id[20] == arg.item_id[20];
				isEqual &= this.item_num[20] == arg.item_num[20];
				isEqual &= this.item_id[21] == arg.item_id[21];
				isEqual &= this.item_num[21] == arg.item_num[21];
				isEqual &= this.item_id[22] == arg.item_id[22];
				isEqual &= this.item_num[22] == arg.item_num[22];
				isEqual &= this.item_id[23] == arg.item_id[23];
				isEqual &= this.item_num[23] == arg.item_num[23];
				isEqual &= this.item_id[24] == arg.item_id[24];
				isEqual &= this.item_num[24] == arg.item_num[24];
				isEqual &= this.item_id[25] == arg.item_id[25];
				isEqual &= this.item_num[25] == arg.item_num[25];
				isEqual &= this.item_id[26] == arg.item_id[26];
				isEqual &= this.item_num[26] == arg.item_num[26];
				isEqual &= this.item_id[27] == arg.item_id[27];
				isEqual &= this.item_num[27] == arg.item_num[27];
				isEqual &= this.item_id[28] == arg.item_id[28];
				isEqual &= this.item_num[28] == arg.item_num[28];
				isEqual &= this.item_id[29] == arg.item_id[29];
				isEqual &= this.item_num[29] == arg.item_num[29];
				isEqual &= this.item_id[30] == arg.item_id[30];
				isEqual &= this.item_num[30] == arg.item_num[30];
				isEqual &= this.item_id[31] == arg.item_id[31];
				isEqual &= this.item_num[31] == arg.item_num[31];
				isEqual &= this.item_id[32] == arg.item_id[32];
				isEqual &= this.item_num[32] == arg.item_num[32];
				isEqual &= this.item_id[33] == arg.item_id[33];
				isEqual &= this.item_num[33] == arg.item_num[33];
				isEqual &= this.item_id[34] == arg.item_id[34];
				isEqual &= this.item_num[34] == arg.item_num[34];
				isEqual &= this.item_id[35] == arg.item_id[35];
				isEqual &= this.item_num[35] == arg.item_num[35];
				isEqual &= this.item_id[36] == arg.item_id[36];
				isEqual &= this.item_num[36] == arg.item_num[36];
				isEqual &= this.item_id[37] == arg.item_id[37];
				isEqual &= this.item_num[37] == arg.item_num[37];
				isEqual &= this.item_id[38] == arg.item_id[38];
				isEqual &= this.item_num[38] == arg.item_num[38];
				isEqual &= this.item_id[39] == arg.item_id[39];
				isEqual &= this.item_num[39] == arg.item_num[39];
				isEqual &= this.item_id[40] == arg.item_id[40];
				isEqual &= this.item_num[40] == arg.item_num[40];
				isEqual &= this.item_id[41] == arg.item_id[41];
				isEqual &= this.item_num[41] == arg.item_num[41];
				isEqual &= this.item_id[42] == arg.item_id[42];
				isEqual &= this.item_num[42] == arg.item_num[42];
				isEqual &= this.item_id[43] == arg.item_id[43];
				isEqual &= this.item_num[43] == arg.item_num[43];
				isEqual &= this.item_id[44] == arg.item_id[44];
				isEqual &= this.item_num[44] == arg.item_num[44];
				isEqual &= this.item_id[45] == arg.item_id[45];
				isEqual &= this.item_num[45] == arg.item_num[45];
				isEqual &= this.item_id[46] == arg.item_id[46];
				isEqual &= this.item_num[46] == arg.item_num[46];
				isEqual &= this.item_id[47] == arg.item_id[47];
				isEqual &= this.item_num[47] == arg.item_num[47];
				isEqual &= this.item_id[48] == arg.item_id[48];
				isEqual &= this.item_num[48] == arg.item_num[48];
				isEqual &= this.item_id[49] == arg.item_id[49];
				isEqual &= this.item_num[49] == arg.item_num[49];
				isEqual &= this.item_id[50] == arg.item_id[50];
				isEqual &= this.item_num[50] == arg.item_num[50];
				isEqual &= this.item_id[51] == arg.item_id[51];
				isEqual &= this.item_num[51] == arg.item_num[51];
				isEqual &= this.item_id[52] == arg.item_id[52];
				isEqual &= this.item_num[52] == arg.item_num[52];
				isEqual &= this.item_id[53] == arg.item_id[53];
				isEqual &= this.item_num[53] == arg.item_num[53];
				isEqual &= this.item_id[54] == arg.item_id[54];
				isEqual &= this.item_num[54] == arg.item_num[54];
				isEqual &= this.item_id[55] == arg.item_id[55];
				isEqual &= this.item_num[55] == arg.item_num[55];
				isEqual &= this.item_id[56] == arg.item_id[56];
				isEqual &= this.item_num[56] == arg.item_num[56];
				isEqual &= this.item_id[57] == arg.item_id[57];
				isEqual &= this.item_num[57] == arg.item_num[57];
				isEqual &= this.item_id[58] == arg.item_id[58];
				isEqual &= this.item_num[58] == arg.item_num[58];
				isEqual &= this.item_id[59] == arg.item_id[59];
				isEqual &= this.item_num[59] == arg.item_num[59];
				isEqual &= this.item_id[60] == arg.item_id[60];
				isEqual &= this.item_num[60] == arg.item_num[60];
				isEqual &= this.item_id[61] == arg.item_id[61];
				isEqual &= this.item_num[61] == arg.item_num[61];
				isEqual &= this.item_id[62] == arg.item_id[62];
				isEqual &= this.item_num[62] == arg.item_num[62];
				isEqual &= this.item_id[63] == arg.item_id[63];
				isEqual &= this.item_num[63] == arg.item_num[63];
				isEqual &= this.item_id[64] == arg.item_id[64];
				isEqual &= this.item_num[64] == arg.item_num[64];
				isEqual &= this.item_id[65] == arg.item_id[65];
				isEqual &= this.item_num[65] == arg.item_num[65];
				isEqual &= this.item_id[66] == arg.item_id[66];
				isEqual &= this.item_num[66] == arg.item_num[66];
				isEqual &= this.item_id[67] == arg.item_id[67];
				isEqual &= this.item_num[67] == arg.item_num[67];
				isEqual &= this.item_id[68] == arg.item_id[68];
				isEqual &= this.item_num[68] == arg.item_num[68];
				isEqual &= this.item_id[69] == arg.item_id[69];
				isEqual &= this.item_num[69] == arg.item_num[69];
				isEqual &= this.item_id[70] == arg.item_id[70];
				isEqual &= this.item_num[70] == arg.item_num[70];
				isEqual &= this.item_id[71] == arg.item_id[71];
				isEqual &= this.item_num[71] == arg.item_num[71];
				isEqual &= this.item_id[72] == arg.item_id[72];
				isEqual &= this.item_num[72] == arg.item_num[72];
				isEqual &= this.item_id[73] == arg.item_id[73];
				isEqual &= this.item_num[73] == arg.item_num[73];
				isEqual &= this.item_id[74] == arg.item_id[74];
				isEqual &= this.item_num[74] == arg.item_num[74];
				isEqual &= this.item_id[75] == arg.item_id[75];
				isEqual &= this.item_num[75] == arg.item_num[75];
				isEqual &= this.item_id[76] == arg.item_id[76];
				isEqual &= this.item_num[76] == arg.item_num[76];
				isEqual &= this.item_id[77] == arg.item_id[77];
				isEqual &= this.item_num[77] == arg.item_num[77];
				isEqual &= this.item_id[78] == arg.item_id[78];
				isEqual &= this.item_num[78] == arg.item_num[78];
				
				// True only if no single comparison above produced false.
				return isEqual;
			}
			
			/// <summary>
			/// Serializes this row into the packet in two stages: the library's generic
			/// Protocol.Write for the whole object first, then this type's own static Write for the
			/// fields.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				// Runs before the field data, so whatever the library writes here precedes id in
				// the packet.
				ReaL.Protocol.Write(packet, this);
				// Appends the field layout defined by the static Write; its order must stay in
				// step with the static Read that ReadPacket uses.
				Write(packet, this);
			}
			
			/// <summary>
			/// Fills this existing instance from the packet rather than creating a new row; its
			/// arrays must already be large enough for the counts read.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				// Copies the reference into a local because Read takes its row by ref and this
				// cannot be passed by ref; Read only writes through the fields, so this itself is
				// what gets filled.
				TBL.X_Package.Data.Values arg = this;
				Read(packet, ref arg);
			}
			
			/// <summary>
			/// Field layout on the wire: id, the item_id length, each item_id value, the item_num
			/// length, each item_num value. With the usual 79-slot arrays that is 1 + 1 + 79 + 1 +
			/// 79 = 161 integers per row.
			/// </summary>
			public static void Write(ReaL.Packet packet, TBL.X_Package.Data.Values arg)
			{
				// The key goes first, matching the first value Read pulls out.
				ReaL.Protocol.Write(packet, arg.id);
				// A length prefix is written before each array so the reader knows how many values
				// follow; it is the array's actual length, not a fixed 79.
				ReaL.Protocol.Write(packet, arg.item_id.Length);
				// Values go out in index order 0 upward, the order Read stores them back in.
				foreach (int dummy_item_id in arg.item_id)
				{
					ReaL.Protocol.Write(packet, dummy_item_id);
				}
				// The second array gets its own length prefix, so the two arrays are framed
				// independently on the wire.
				ReaL.Protocol.Write(packet, arg.item_num.Length);
				foreach (int dummy_item_num in arg.item_num)
				{
					ReaL.Protocol.Write(packet, dummy_item_num);
				}
			}
			
			/// <summary>
			/// Reverse of Write: reads id, then a count and that many item_id values, then a count
			/// and that many item_num values, storing them into the arrays already on the row. It
			/// does not allocate arrays, so each count must not exceed the existing array length or
			/// an index exception is thrown.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref TBL.X_Package.Data.Values arg)
			{
				// Read in the same position Write put it, before any array data.
				ReaL.Protocol.Read(packet, ref arg.id);
				// Holds the item_id count taken from the packet; it starts at 0, so a count of 0
				// leaves the existing item_id values unchanged.
				int item_idSize = 0;
				// Each count controls its own loop, so the packet decides how many slots are
				// overwritten.
				ReaL.Protocol.Read(packet, ref item_idSize);
				// Fills slots from 0 upward; when the count is below the array length, the
				// remaining slots keep their previous values, for example a count of 10 leaves
				// slots 10 to 78 as they were.
				for (int i0 = 0; i0 < item_idSize; i0++)
				{
					ReaL.Protocol.Read(packet, ref arg.item_id[i0]);
				}
				// Separate counter for the second array, read only after all item_id values have
				// been consumed.
				int item_numSize = 0;
				// Must be read at exactly this point, since the packet is consumed in the order
				// Write produced it.
				ReaL.Protocol.Read(packet, ref item_numSize);
				// Same rule as above: slots beyond the read count keep their earlier values.
				for (int i0 = 0; i0 < item_numSize; i0++)
				{
					ReaL.Protocol.Read(packet, ref arg.item_num[i0]);
				}
			}
			
			/// <summary>
			/// Singleton factory that the protocol layer uses to create new rows; a single instance
			/// is registered with the broker and kept in a static field.
			/// </summary>
			public class Factory :
				 ReaL.ProtocolFactory
			{
				/// <summary>
				/// Registers the factory once; repeated calls return immediately, so it may be
				/// called from several start-up paths.
				/// </summary>
				public static void Init()
				{
					// Guard that makes the call idempotent: once the static instance is set, no
					// second registration reaches the broker.
					if (TBL.X_Package.Data.Values.Factory.selfInstance != null)
					{
						return;
					}
					// Registers a new factory under the "X_Package" name and 0 and stores whatever
					// the broker returns, cast back to this type; the cast throws if the broker
					// returns an object of another type.
					TBL.X_Package.Data.Values.Factory.selfInstance =  (TBL.X_Package.Data.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("X_Package", 0, new TBL.X_Package.Data.Values.Factory());
				}
				
				/// <summary>
				/// Plain accessor for the static instance; null until Init has stored one.
				/// </summary>
				public static TBL.X_Package.Data.Values.Factory Instance()
				{
					return TBL.X_Package.Data.Values.Factory.selfInstance;
				}
				
				/// <summary>
				/// Public static state shared by the whole process; it stays null until Init
				/// succeeds, and anything writing to it directly bypasses the registration guard.
				/// </summary>
				public static TBL.X_Package.Data.Values.Factory selfInstance = null;
				
				/// <summary>
				/// Same identifier string as Values.repository_id, keeping the factory and the row
				/// it builds in agreement.
				/// </summary>
				public override string repository_id()
				{
					return "TBL.X_Package.Data";
				}
				
				/// <summary>
				/// Produces a fresh default row; the protocol layer can then fill it, for example
				/// through ReadPacket.
				/// </summary>
				public override Protocol Create()
				{
					return new TBL.X_Package.Data.Values();
				}
			}// end of Factory
		}
		#endregion Define
		
		#region Data
		/// <summary>
		/// Rows in load order; WriteFile walks this list, and ExcelLoad clears it before loading.
		/// </summary>
		public static List<Values> list = new List<Values>();
		/// <summary>
		/// Lookup by id kept in sync by Add; when two rows share an id, the later one replaces the
		/// earlier here while both remain in list.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		#endregion Data
		
		#region ExcelLoad
		/// <summary>
		/// Single entry point for adding a row to both tables, so list and map stay in step.
		/// </summary>
		public static void Add(Values item)
		{
			// Appends unconditionally, so duplicate ids produce duplicate entries in the list.
			list.Add(item);
			// Uses the indexer rather than Dictionary.Add, so a repeated id overwrites the
			// previous entry instead of throwing.
			map[item.id] = item;
		}
		
		/// <summary>
		/// Opens the workbook at path, reads the "Data" sheet as a string grid and turns each data
		/// row into a Values passed to Add. Any failure, whether opening, reading or converting, is
		/// rethrown as one exception naming the failing row and column, and the importer is
		/// disposed in every case.
		/// </summary>
		public static void ExcelLoad(string path)
		{
			// Declared outside the try so the catch block can report where parsing stopped; it
			// stays 0 if the failure happens before the row loop starts.
			int row = 0;
			// Advanced once after each cell is converted, so the catch block can report which
			// column was reached.
			int col = 0;
			
			// Created before the try so the finally block can dispose it however the load ends.
			ExcelImporter importer = new ExcelImporter();
			try
			{
				// Failures here, such as a missing file, are caught below and reported with row 1
				// and column A, since row and col are still 0.
				importer.Open(path);
				// The grid is indexed [row, column]; its first dimension bounds the row loop
				// below.
				string[,] datas = importer.GetSheet("Data");
				// Clears the list before reading so a reload replaces earlier rows in list; map
				// entries are only replaced when Add sees the same id again.
				list.Clear();
				
				//Data Row
				for (row = 3; row < datas.GetLength(0); ++row)
				{
					// A new row per sheet row, so each starts with id 0 and zero-filled arrays
					// before the cells are read in.
					Values data = new Values();
					// Reading ends at a cell in column 0 reading EOF in any letter case, or at an
					// empty cell there; rows after that marker are never read even if filled.
					if (datas[row, 0].ToUpper() == "EOF"
					    || datas[row, 0].Length == 0)
						break;
					
					// Column 0 holds the id; Convert.ToInt32 throws on text that is not an
					// integer, which the catch turns into a located error.
					data.id = (int) Convert.ToInt32(datas[row, 0]);
					// Counting each converted cell lets a failure report the column it reached.
					col++;
					// From here on item_id[k] comes from column 2k+1 and item_num[k] from column
					// 2k+2; for example k = 0 reads columns 1 and 2, and k = 78 reads columns 157
					// and 158.
					data.item_id[0] = (int) Convert.ToInt32(datas[row, 1]);
					col++;
					// Each item_num cell sits right after the item_id cell of the same index, so
					// the pairs are laid out side by side across the sheet.
					data.item_num[0] = (int) Convert.ToInt32(datas[row, 2]);
					col++;
					data.item_id[1] = (int) Convert.ToInt32(datas[row, 3]);
					col++;
					data.item_num[1] = (int) Convert.ToInt32(datas[row, 4]);
					col++;
					data.item_id[2] = (int) Convert.ToInt32(datas[row, 5]);
					col++;
					data.item_num[2] = (int) Convert.ToInt32(datas[row, 6]);
					col++;
					data.item_id[3] = (int) Convert.ToInt32(datas[row, 7]);
					col++;
					data.item_num[3] = (int) Convert.ToInt32(datas[row, 8]);
					col++;
					data.item_id[4] = (int) Convert.ToInt32(datas[row, 9]);
					col++;
					data.item_num[4] = (int) Convert.ToInt32(datas[row, 10]);
					col++;
					data.item_id[5] = (int) Convert.ToInt32(datas[row, 11]);
					col++;
					data.item_num[5] = (int) Convert.ToInt32(datas[row, 12]);
					col++;
					data.item_id[6] = (int) Convert.ToInt32(datas[row, 13]);
					col++;
					data.item_num[6] = (int) Convert.ToInt32(datas[row, 14]);
					col++;
					data.item_id[7] = (int) Convert.ToInt32(datas[row, 15]);
					col++;
					data.item_num[7] = (int) Convert.ToInt32(datas[row, 16]);
					col++;
					data.item_id[8] = (int) Convert.ToInt32(datas[row, 17]);
					col++;
					data.item_num[8] = (int) Convert.ToInt32(datas[row, 18]);
					col++;
					data.item_id[9] = (int) Convert.ToInt32(datas[row, 19]);
					col++;
					data.item_num[9] = (int) Convert.ToInt32(datas[row, 20]);
					col++;
					data.item_id[10] = (int) Convert.ToInt32(datas[row, 21]);
					col++;
					data.item_num[10] = (int) Convert.ToInt32(datas[row, 22]);
					col++;
					data.item_id[11] = (int) Convert.ToInt32(datas[row, 23]);
					col++;
					data.item_num[11] = (int) Convert.ToInt32(datas[row, 24]);
					col++;
					data.item_id[12] = (int) Convert.ToInt32(datas[row, 25]);
					col++;
					data.item_num[12] = (int) Convert.ToInt32(datas[row, 26]);
					col++;
					data.item_id[13] = (int) Convert.ToInt32(datas[row, 27]);
					col++;
					data.item_num[13] = (int) Convert.ToInt32(datas[row, 28]);
					col++;
					data.item_id[14] = (int) Convert.ToInt32(datas[row, 29]);
					col++;
					data.item_num[14] = (int) Convert.ToInt32(datas[row, 30]);
					col++;
					data.item_id[15] = (int) Convert.ToInt32(datas[row, 31]);
					col++;
					data.item_num[15] = (int) Convert.ToInt32(datas[row, 32]);
					col++;
					data.item_id[16] = (int) Convert.ToInt32(datas[row, 33]);
					col++;
					data.item_num[16] = (int) Convert.ToInt32(datas[row, 34]);
					col++;
					data.item_id[17] = (int) Convert.ToInt32(datas[row, 35]);
					col++;
					data.item_num[17] = (int) Convert.ToInt32(datas[row, 36]);
					col++;
					data.item_id[18] = (int) Convert.ToInt32(datas[row, 37]);
					col++;
					data.item_num[18] = (int) Convert.ToInt32(datas[row, 38]);
					col++;
					data.item_id[19] = (int) Convert.ToInt32(datas[row, 39]);
					col++;
					data.item_num[19] = (int) Convert.ToInt32(datas[row, 40]);
					col++;
					data.item_id[20] = (int) Convert.ToInt32(datas[row, 41]);
					col++;
					data.item_num[20] = (int) Convert.ToInt32(datas[row, 42]);
					col++;
					data.item_id[21] = (int) Convert.ToInt32(datas[row, 43]);
					col++;
					data.item_num[21] = (int) Convert.ToInt32(datas[row, 44]);
					col++;
					data.item_id[22] = (int) Convert.ToInt32(datas[row, 45]);
					col++;
					data.item_num[22] = (int) Convert.ToInt32(datas[row, 46]);
					col++;
					data.item_id[23] = (int) Convert.ToInt32(datas[row, 47]);
					col++;
					data.item_num[23] = (int) Convert.ToInt32(datas[row, 48]);
					col++;
					data.item_id[24] = (int) Convert.ToInt32(datas[row, 49]);
					col++;
					data.item_num[24] = (int) Convert.ToInt32(datas[row, 50]);
					col++;
					data.item_id[25] = (int) Convert.ToInt32(datas[row, 51]);
					col++;
					data.item_num[25] = (int) Convert.ToInt32(datas[row, 52]);
					col++;
					data.item_id[26] = (int) Convert.ToInt32(datas[row, 53]);
					col++;
					data.item_num[26] = (int) Convert.ToInt32(datas[row, 54]);
					col++;
					data.item_id[27] = (int) Convert.ToInt32(datas[row, 55]);
					col++;
					data.item_num[27] = (int) Convert.ToInt32(datas[row, 56]);
					col++;
					data.item_id[28] = (int) Convert.ToInt32(datas[row, 57]);
					col++;
					data.item_num[28] = (int) Convert.ToInt32(datas[row, 58]);
					col++;
					data.item_id[29] = (int) Convert.ToInt32(datas[row, 59]);
					col++;
					data.item_num[29] = (int) Convert.ToInt32(datas[row, 60]);
					col++;
					data.item_id[30] = (int) Convert.ToInt32(datas[row, 61]);
					col++;
					data.item_num[30] = (int) Convert.ToInt32(datas[row, 62]);
					col++;
					data.item_id[31] = (int) Convert.ToInt32(datas[row, 63]);
					col++;
					data.item_num[31] = (int) Convert.ToInt32(datas[row, 64]);
					col++;
					data.item_id[32] = (int) Convert.ToInt32(datas[row, 65]);
					col++;
					data.item_num[32] = (int) Convert.ToInt32(datas[row, 66]);
					col++;
					data.item_id[33] = (int) Convert.ToInt32(datas[row, 67]);
					col++;
					data.item_num[33] = (int) Convert.ToInt32(datas[row, 68]);
					col++;
					data.item_id[34] = (int) Convert.ToInt32(datas[row, 69]);
					col++;
					data.item_num[34] = (int) Convert.ToInt32(datas[row, 70]);
					col++;
					data.item_id[35] = (int) Convert.ToInt32(datas[row, 71]);
					col++;
					data.item_num[35] = (int) Convert.ToInt32(datas[row, 72]);
					col++;
					data.item_id[36] = (int) Convert.ToInt32(datas[row, 73]);
					col++;
					data.item_num[36] = (int) Convert.ToInt32(datas[row, 74]);
					col++;
					data.item_id[37] = (int) Convert.ToInt32(datas[row, 75]);
					col++;
					data.item_num[37] = (int) Convert.ToInt32(datas[row, 76]);
					col++;
					data.item_id[38] = (int) Convert.ToInt32(datas[row, 77]);
					col++;
					data.item_num[38] = (int) Convert.ToInt32(datas[row, 78]);
					col++;
					data.item_id[39] = (int) Convert.ToInt32(datas[row, 79]);
					col++;
					data.item_num[39] = (int) Convert.ToInt32(datas[row, 80]);
					col++;
					data.item_id[40] = (int) Convert.ToInt32(datas[row, 81]);
					col++;
					data.item_num[40] = (int) Convert.ToInt32(datas[row, 82]);
					col++;
					data.item_id[41] = (int) Convert.ToInt32(datas[row, 83]);
					col++;
					data.item_num[41] = (int) Convert.ToInt32(datas[row, 84]);
					col++;
					data.item_id[42] = (int) Convert.ToInt32(datas[row, 85]);
					col++;
					data.item_num[42] = (int) Convert.ToInt32(datas[row, 86]);
					col++;
					data.item_id[43] = (int) Convert.ToInt32(datas[row, 87]);
					col++;
					data.item_num[43] = (int) Convert.ToInt32(datas[row, 88]);
					col++;
					data.item_id[44] = (int) Convert.ToInt32(datas[row, 89]);
					col++;
					data.item_num[44] = (int) Convert.ToInt32(datas[row, 90]);
					col++;
					data.item_id[45] = (int) Convert.ToInt32(datas[row, 91]);
					col++;
					data.item_num[45] = (int) Convert.ToInt32(datas[row, 92]);
					col++;
					data.item_id[46] = (int) Convert.ToInt32(datas[row, 93]);
					col++;
					data.item_num[46] = (int) Convert.ToInt32(datas[row, 94]);
					col++;
					data.item_id[47] = (int) Convert.ToInt32(datas[row, 95]);
					col++;
					data.item_num[47] = (int) Convert.ToInt32(datas[row, 96]);
					col++;
					data.item_id[48] = (int) Convert.ToInt32(datas[row, 97]);
					col++;
					data.item_num[48] = (int) Convert.ToInt32(datas[row, 98]);
					col++;
					data.item_id[49] = (int) Convert.ToInt32(datas[row, 99]);
					col++;
					data.item_num[49] = (int) Convert.ToInt32(datas[row, 100]);
					col++;
					data.item_id[50] = (int) Convert.ToInt32(datas[row, 101]);
					col++;
					data.item_num[50] = (int) Convert.ToInt32(datas[row, 102]);
					col++;
					data.item_id[51] = (int) Convert.ToInt32(datas[row, 103]);
					col++;
					data.item_num[51] = (int) Convert.ToInt32(datas[row, 104]);
					col++;
					data.item_id[52] = (int) Convert.ToInt32(datas[row, 105]);
					col++;
					data.item_num[52] = (int) Convert.ToInt32(datas[row, 106]);
					col++;
					data.item_id[53] = (int) Convert.ToInt32(datas[row, 107]);
					col++;
					data.item_num[53] = (int) Convert.ToInt32(datas[row, 108]);
					col++;
					data.item_id[54] = (int) Convert.ToInt32(datas[row, 109]);
					col++;
					data.item_num[54] = (int) Convert.ToInt32(datas[row, 110]);
					col++;
					data.item_id[55] = (int) Convert.ToInt32(datas[row, 111]);
					col++;
					data.item_num[55] = (int) Convert.ToInt32(datas[row, 112]);
					col++;
					data.item_id[56] = (int) Convert.ToInt32(datas[row, 113]);
					col++;
					data.item_num[56] = (int) Convert.ToInt32(datas[row, 114]);
					col++;
					data.item_id[57] = (int) Convert.ToInt32(datas[row, 115]);
					col++;
					data.item_num[57] = (int) Convert.ToInt32(datas[row, 116]);
					col++;
					data.item_id[58] = (int) Convert.ToInt32(datas[row, 117]);
					col++;
					data.item_num[58] = (int) Convert.ToInt32(datas[row, 118]);
					col++;
					data.item_id[59] = (int) Convert.ToInt32(datas[row, 119]);
					col++;
					data.item_num[59] = (int) Convert.ToInt32(datas[row, 120]);
					col++;
					data.item_id[60] = (int) Convert.ToInt32(datas[row, 121]);
					col++;
					data.item_num[60] = (int) Convert.ToInt32(datas[row, 122]);
					col++;
					data.item_id[61] = (int) Convert.ToInt32(datas[row, 123]);
					col++;
					data.item_num[61] = (int) Convert.ToInt32(datas[row, 124]);
					col++;
					data.item_id[62] = (int) Convert.ToInt32(datas[row, 125]);
					col++;
					data.item_num[62] = (int) Convert.ToInt32(datas[row, 126]);
					col++;
					data.item_id[63] = (int) Convert.ToInt32(datas[row, 127]);
					col++;
					data.item_num[63] = (int) Convert.ToInt32(datas[row, 128]);
					col++;
					data.item_id[64] = (int) Convert.ToInt32(datas[row, 129]);
					col++;
					data.item_num[64] = (int) Convert.ToInt32(datas[row, 130]);
					col++;
					data.item_id[65] = (int) Convert.ToInt32(datas[row, 131]);
					col++;
					data.item_num[65] = (int) Convert.ToInt32(datas[row, 132]);
					col++;
					data.item_id[66] = (int) Convert.ToInt32(datas[row, 133]);
					col++;
					data.item_num[66] = (int) Convert.ToInt32(datas[row, 134]);
					col++;
					data.item_id[67] = (int) Convert.ToInt32(datas[row, 135]);
					col++;
					data.item_num[67] = (int) Convert.ToInt32(datas[row, 136]);
					col++;
					data.item_id[68] = (int) Convert.ToInt32(datas[row, 137]);
					col++;
					data.item_num[68] = (int) Convert.ToInt32(datas[row, 138]);
					col++;
					data.item_id[69] = (int) Convert.ToInt32(datas[row, 139]);
					col++;
					data.item_num[69] = (int) Convert.ToInt32(datas[row, 140]);
					col++;
					data.item_id[70] = (int) Convert.ToInt32(datas[row, 141]);
					col++;
					data.item_num[70] = (int) Convert.ToInt32(datas[row, 142]);
					col++;
					data.item_id[71] = (int) Convert.ToInt32(datas[row, 143]);
					col++;
					data.item_num[71] = (int) Convert.ToInt32(datas[row, 144]);
					col++;
					data.item_id[72] = (int) Convert.ToInt32(datas[row, 145]);
					col++;
					data.item_num[72] = (int) Convert.ToInt32(datas[row, 146]);
					col++;
					data.item_id[73] = (int) Convert.ToInt32(datas[row, 147]);
					col++;
					data.item_num[73] = (int) Convert.ToInt32(datas[row, 148]);
					col++;
					data.item_id[74] = (int) Convert.ToInt32(datas[row, 149]);
					col++;
					data.item_num[74] = (int) Convert.ToInt32(datas[row, 150]);
					col++;
					data.item_id[75] = (int) Convert.ToInt32(datas[row, 151]);
					col++;
					data.item_num[75] = (int) Convert.ToInt32(datas[row, 152]);
					col++;
					data.item_id[76] = (int) Convert.ToInt32(datas[row, 153]);
					col++;
					data.item_num[76] = (int) Convert.ToInt32(datas[row, 154]);
					col++;
					data.item_id[77] = (int) Convert.ToInt32(datas[row, 155]);
					col++;
					data.item_num[77] = (int) Convert.ToInt32(datas[row, 156]);
					col++;
					// The last pair needs column 157, so the sheet must have at least 159 columns
					// or the grid lookup throws and the load aborts.
					data.item_id[78] = (int) Convert.ToInt32(datas[row, 157]);
					col++;
					// Column 158 is the last cell read for a row; any columns further right are
					// ignored.
					data.item_num[78] = (int) Convert.ToInt32(datas[row, 158]);
					col++;
					
					// Scans every row loaded so far for the same id, so the check costs one pass
					// over list per row.
					foreach (var idata in list)
					{
						if (idata.id == data.id)
						{
							// Only reports the clash on the console; loading continues and the row
							// is still added.
							Console.WriteLine(
							    "Data.id:" +
							    idata.id.ToString() +
							    ") Duplicated!!");
						}
					}
					// Reached for every row that passes the end check, duplicate or not; because
					// Add overwrites in map, the last row with a given id is the one found there.
					Add(data);
				}
			}
			catch (Exception ex)
			{
				// Wraps the original error with its location, so callers see one exception type
				// whatever failed; the original text is appended after a newline. row + 1 makes
				// the row one-based, so index 3, the first data row read, is reported as row 4,
				// and col + 65 turns the count into a character code, so 0 gives A and 2 gives C.
				throw new Exception(
				    " convert failure : excel(X_Package).sheet(Data) " +
				    "row:" + (row + 1) + " " +
				    "col:" + Convert.ToChar(col + 65) + "\n" + ex.ToString()
				);
			}
			finally
			{
				// Runs whether the load succeeded, hit the EOF marker or threw, so the importer is
				// always released.
				importer.Dispose();
			}
		}
		#endregion ExcelLoad
		
		#region WriteStream
		/// <summary>
		/// Serializes every row in list, in list order, into the stream, one packet per row written
		/// straight after the previous one; nothing is written when list is empty.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet object is reused for all rows instead of allocating one per row.
			Packet packet = new Packet();
			foreach (Values data in list)
			{
				// Resetting first keeps data from the previous row out of this row's packet.
				packet.clear();
				// Fills the packet using the row's own WritePacket layout.
				data.WritePacket(packet);
				// Called after the row is written and before the buffer is copied out, once for
				// every row.
				packet.setValidPacket(false);
				// Writes only the first getPacketSize() bytes of the buffer, so any spare space
				// beyond the packet's size is not sent to the stream.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
		#endregion WriteStream
	}
}
