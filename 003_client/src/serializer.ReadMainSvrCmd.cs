/*
 * Maps one integer read from a protobuf-net ProtoReader onto the proto.CMD.MainSvrCmd enum, as one
 * piece of the partial serializer class that derives from ProtoBuf.Meta.TypeModel. The method
 * reads the raw number, checks it against a fixed list of accepted codes in a switch, and either
 * returns the matching enum value or passes the code to the reader's enum-error path. It touches
 * no fields or shared state, and everything flows from the reader's current position to the return
 * value. Because the method is private and static, only other code inside serializer can call it,
 * and that caller is responsible for positioning the reader at the value first.
 */
namespace client
{
	public sealed partial class serializer : global::ProtoBuf.Meta.TypeModel
	{

		/// <summary>
		/// Reads the current field's value as a MainSvrCmd. ReadInt32 reads the value that follows
		/// a field header, so the caller must already have consumed that header. The returned value
		/// is one of the codes listed in the cases below. The only way any other value could come
		/// back is if the default branch's error call returned normally.
		/// </summary>
		private static global::proto.CMD.MainSvrCmd Read(global::proto.CMD.MainSvrCmd obj, global::ProtoBuf.ProtoReader reader)
		{
			// Starts from the enum's zero value. Zero is not among the cases, so this value can
			// leave the method only through the default branch. Every accepted code overwrites it
			// before its break.
			global::proto.CMD.MainSvrCmd result = default(proto.CMD.MainSvrCmd);;
			// The number is signed. A negative code such as -1 arrives here unchanged and then
			// falls through to default, because no case matches it.
			int code = reader.ReadInt32();
		// A plain cast would not be enough, because in C# casting any int to an enum succeeds even
		// when no member has that value, so (MainSvrCmd)code alone would let unknown numbers
		// through. Listing each accepted number makes this switch act as a whitelist. When
		// MainSvrCmd gains a member, its number must also be added here as a case, or data
		// carrying it will be rejected by the default branch.
		switch(code)
		{
			// The accepted codes are listed in ascending order and grouped into runs of
			// consecutive numbers separated by gaps. Each case casts the same literal it matched,
			// so the output's numeric value always equals the input. For example, code 131072
			// returns (MainSvrCmd)131072, and code 131079 returns (MainSvrCmd)131079.
			case 131072:
				// The cast only reinterprets the int as the enum type. It allocates nothing and
				// cannot fail, so every matched case is a constant-time assignment.
				result = (global::proto.CMD.MainSvrCmd)131072;
				break;
			case 131073:
				result = (global::proto.CMD.MainSvrCmd)131073;
				break;
			case 131074:
				result = (global::proto.CMD.MainSvrCmd)131074;
				break;
			case 131075:
				result = (global::proto.CMD.MainSvrCmd)131075;
				break;
			case 131076:
				result = (global::proto.CMD.MainSvrCmd)131076;
				break;
			case 131077:
				result = (global::proto.CMD.MainSvrCmd)131077;
				break;
			case 131078:
				result = (global::proto.CMD.MainSvrCmd)131078;
				break;
			case 131079:
				result = (global::proto.CMD.MainSvrCmd)131079;
				break;
			// Codes 131080 through 131083 have no case. A code of 131081 therefore skips this run
			// and reaches default, even though the codes on both sides of it are accepted.
			case 131084:
				result = (global::proto.CMD.MainSvrCmd)131084;
				break;
			case 131085:
				result = (global::proto.CMD.MainSvrCmd)131085;
				break;
			case 131086:
				result = (global::proto.CMD.MainSvrCmd)131086;
				break;
			case 131087:
				result = (global::proto.CMD.MainSvrCmd)131087;
				break;
			case 131088:
				result = (global::proto.CMD.MainSvrCmd)131088;
				break;
			case 131089:
				result = (global::proto.CMD.MainSvrCmd)131089;
				break;
			case 131090:
				result = (global::proto.CMD.MainSvrCmd)131090;
				break;
			case 131091:
				result = (global::proto.CMD.MainSvrCmd)131091;
				break;
			case 131092:
				result = (global::proto.CMD.MainSvrCmd)131092;
				break;
			case 131093:
				result = (global::proto.CMD.MainSvrCmd)131093;
				break;
			case 131094:
				result = (global::proto.CMD.MainSvrCmd)131094;
				break;
			case 131095:
				result = (global::proto.CMD.MainSvrCmd)131095;
				break;
			case 131096:
				result = (global::proto.CMD.MainSvrCmd)131096;
				break;
			case 131097:
				result = (global::proto.CMD.MainSvrCmd)131097;
				break;
			// After 131097 the list resumes at 131104, so 131098 through 131103 are rejected. This
			// short run stops at 131106.
			case 131104:
				result = (global::proto.CMD.MainSvrCmd)131104;
				break;
			case 131105:
				result = (global::proto.CMD.MainSvrCmd)131105;
				break;
			case 131106:
				result = (global::proto.CMD.MainSvrCmd)131106;
				break;
			// The next run starts at 131120, after a gap from 131107 to 131119, and continues
			// without a break through 131133.
			case 131120:
				result = (global::proto.CMD.MainSvrCmd)131120;
				break;
			case 131121:
				result = (global::proto.CMD.MainSvrCmd)131121;
				break;
			case 131122:
				result = (global::proto.CMD.MainSvrCmd)131122;
				break;
			case 131123:
				result = (global::proto.CMD.MainSvrCmd)131123;
				break;
			case 131124:
				result = (global::proto.CMD.MainSvrCmd)131124;
				break;
			case 131125:
				result = (global::proto.CMD.MainSvrCmd)131125;
				break;
			case 131126:
				result = (global::proto.CMD.MainSvrCmd)131126;
				break;
			case 131127:
				result = (global::proto.CMD.MainSvrCmd)131127;
				break;
			case 131128:
				result = (global::proto.CMD.MainSvrCmd)131128;
				break;
			case 131129:
				result = (global::proto.CMD.MainSvrCmd)131129;
				break;
			case 131130:
				result = (global::proto.CMD.MainSvrCmd)131130;
				break;
			case 131131:
				result = (global::proto.CMD.MainSvrCmd)131131;
				break;
			case 131132:
				result = (global::proto.CMD.MainSvrCmd)131132;
				break;
			case 131133:
				result = (global::proto.CMD.MainSvrCmd)131133;
				break;
			// Codes 131134 through 131153 are absent. This run covers 131154 to 131163.
			case 131154:
				result = (global::proto.CMD.MainSvrCmd)131154;
				break;
			case 131155:
				result = (global::proto.CMD.MainSvrCmd)131155;
				break;
			case 131156:
				result = (global::proto.CMD.MainSvrCmd)131156;
				break;
			case 131157:
				result = (global::proto.CMD.MainSvrCmd)131157;
				break;
			case 131158:
				result = (global::proto.CMD.MainSvrCmd)131158;
				break;
			case 131159:
				result = (global::proto.CMD.MainSvrCmd)131159;
				break;
			case 131160:
				result = (global::proto.CMD.MainSvrCmd)131160;
				break;
			case 131161:
				result = (global::proto.CMD.MainSvrCmd)131161;
				break;
			case 131162:
				result = (global::proto.CMD.MainSvrCmd)131162;
				break;
			case 131163:
				result = (global::proto.CMD.MainSvrCmd)131163;
				break;
			// A short run from 131168 to 131173. Codes 131164 to 131167 fall to default.
			case 131168:
				result = (global::proto.CMD.MainSvrCmd)131168;
				break;
			case 131169:
				result = (global::proto.CMD.MainSvrCmd)131169;
				break;
			case 131170:
				result = (global::proto.CMD.MainSvrCmd)131170;
				break;
			case 131171:
				result = (global::proto.CMD.MainSvrCmd)131171;
				break;
			case 131172:
				result = (global::proto.CMD.MainSvrCmd)131172;
				break;
			case 131173:
				result = (global::proto.CMD.MainSvrCmd)131173;
				break;
			// Codes 131184 to 131189 are accepted. The values between 131174 and 131183 are not.
			case 131184:
				result = (global::proto.CMD.MainSvrCmd)131184;
				break;
			case 131185:
				result = (global::proto.CMD.MainSvrCmd)131185;
				break;
			case 131186:
				result = (global::proto.CMD.MainSvrCmd)131186;
				break;
			case 131187:
				result = (global::proto.CMD.MainSvrCmd)131187;
				break;
			case 131188:
				result = (global::proto.CMD.MainSvrCmd)131188;
				break;
			case 131189:
				result = (global::proto.CMD.MainSvrCmd)131189;
				break;
			// An unbroken run from 131200 through 131223, after a gap from 131190 to 131199. Any
			// code in this run returns the enum value with the same number.
			case 131200:
				result = (global::proto.CMD.MainSvrCmd)131200;
				break;
			case 131201:
				result = (global::proto.CMD.MainSvrCmd)131201;
				break;
			case 131202:
				result = (global::proto.CMD.MainSvrCmd)131202;
				break;
			case 131203:
				result = (global::proto.CMD.MainSvrCmd)131203;
				break;
			case 131204:
				result = (global::proto.CMD.MainSvrCmd)131204;
				break;
			case 131205:
				result = (global::proto.CMD.MainSvrCmd)131205;
				break;
			case 131206:
				result = (global::proto.CMD.MainSvrCmd)131206;
				break;
			case 131207:
				result = (global::proto.CMD.MainSvrCmd)131207;
				break;
			case 131208:
				result = (global::proto.CMD.MainSvrCmd)131208;
				break;
			case 131209:
				result = (global::proto.CMD.MainSvrCmd)131209;
				break;
			case 131210:
				result = (global::proto.CMD.MainSvrCmd)131210;
				break;
			case 131211:
				result = (global::proto.CMD.MainSvrCmd)131211;
				break;
			case 131212:
				result = (global::proto.CMD.MainSvrCmd)131212;
				break;
			case 131213:
				result = (global::proto.CMD.MainSvrCmd)131213;
				break;
			case 131214:
				result = (global::proto.CMD.MainSvrCmd)131214;
				break;
			case 131215:
				result = (global::proto.CMD.MainSvrCmd)131215;
				break;
			case 131216:
				result = (global::proto.CMD.MainSvrCmd)131216;
				break;
			case 131217:
				result = (global::proto.CMD.MainSvrCmd)131217;
				break;
			case 131218:
				result = (global::proto.CMD.MainSvrCmd)131218;
				break;
			case 131219:
				result = (global::proto.CMD.MainSvrCmd)131219;
				break;
			case 131220:
				result = (global::proto.CMD.MainSvrCmd)131220;
				break;
			case 131221:
				result = (global::proto.CMD.MainSvrCmd)131221;
				break;
			case 131222:
				result = (global::proto.CMD.MainSvrCmd)131222;
				break;
			case 131223:
				result = (global::proto.CMD.MainSvrCmd)131223;
				break;
			// The list jumps from 131223 to 131328, so every code from 131224 to 131327 is
			// rejected.
			case 131328:
				result = (global::proto.CMD.MainSvrCmd)131328;
				break;
			case 131329:
				result = (global::proto.CMD.MainSvrCmd)131329;
				break;
			// Codes 131330 and 131331 are missing between 131329 and 131332. A value of 131330
			// goes to default even though both of its neighbours are accepted. From here the run
			// continues to 131347.
			case 131332:
				result = (global::proto.CMD.MainSvrCmd)131332;
				break;
			case 131333:
				result = (global::proto.CMD.MainSvrCmd)131333;
				break;
			case 131334:
				result = (global::proto.CMD.MainSvrCmd)131334;
				break;
			case 131335:
				result = (global::proto.CMD.MainSvrCmd)131335;
				break;
			case 131336:
				result = (global::proto.CMD.MainSvrCmd)131336;
				break;
			case 131337:
				result = (global::proto.CMD.MainSvrCmd)131337;
				break;
			case 131338:
				result = (global::proto.CMD.MainSvrCmd)131338;
				break;
			case 131339:
				result = (global::proto.CMD.MainSvrCmd)131339;
				break;
			case 131340:
				result = (global::proto.CMD.MainSvrCmd)131340;
				break;
			case 131341:
				result = (global::proto.CMD.MainSvrCmd)131341;
				break;
			case 131342:
				result = (global::proto.CMD.MainSvrCmd)131342;
				break;
			case 131343:
				result = (global::proto.CMD.MainSvrCmd)131343;
				break;
			case 131344:
				result = (global::proto.CMD.MainSvrCmd)131344;
				break;
			case 131345:
				result = (global::proto.CMD.MainSvrCmd)131345;
				break;
			case 131346:
				result = (global::proto.CMD.MainSvrCmd)131346;
				break;
			case 131347:
				result = (global::proto.CMD.MainSvrCmd)131347;
				break;
			// Codes 131348 to 131359 are skipped. This run spans 131360 to 131367.
			case 131360:
				result = (global::proto.CMD.MainSvrCmd)131360;
				break;
			case 131361:
				result = (global::proto.CMD.MainSvrCmd)131361;
				break;
			case 131362:
				result = (global::proto.CMD.MainSvrCmd)131362;
				break;
			case 131363:
				result = (global::proto.CMD.MainSvrCmd)131363;
				break;
			case 131364:
				result = (global::proto.CMD.MainSvrCmd)131364;
				break;
			case 131365:
				result = (global::proto.CMD.MainSvrCmd)131365;
				break;
			case 131366:
				result = (global::proto.CMD.MainSvrCmd)131366;
				break;
			case 131367:
				result = (global::proto.CMD.MainSvrCmd)131367;
				break;
			// A run from 131380 through 131397, after a gap from 131368 to 131379.
			case 131380:
				result = (global::proto.CMD.MainSvrCmd)131380;
				break;
			case 131381:
				result = (global::proto.CMD.MainSvrCmd)131381;
				break;
			case 131382:
				result = (global::proto.CMD.MainSvrCmd)131382;
				break;
			case 131383:
				result = (global::proto.CMD.MainSvrCmd)131383;
				break;
			case 131384:
				result = (global::proto.CMD.MainSvrCmd)131384;
				break;
			case 131385:
				result = (global::proto.CMD.MainSvrCmd)131385;
				break;
			case 131386:
				result = (global::proto.CMD.MainSvrCmd)131386;
				break;
			case 131387:
				result = (global::proto.CMD.MainSvrCmd)131387;
				break;
			case 131388:
				result = (global::proto.CMD.MainSvrCmd)131388;
				break;
			case 131389:
				result = (global::proto.CMD.MainSvrCmd)131389;
				break;
			case 131390:
				result = (global::proto.CMD.MainSvrCmd)131390;
				break;
			case 131391:
				result = (global::proto.CMD.MainSvrCmd)131391;
				break;
			case 131392:
				result = (global::proto.CMD.MainSvrCmd)131392;
				break;
			case 131393:
				result = (global::proto.CMD.MainSvrCmd)131393;
				break;
			case 131394:
				result = (global::proto.CMD.MainSvrCmd)131394;
				break;
			case 131395:
				result = (global::proto.CMD.MainSvrCmd)131395;
				break;
			case 131396:
				result = (global::proto.CMD.MainSvrCmd)131396;
				break;
			case 131397:
				result = (global::proto.CMD.MainSvrCmd)131397;
				break;
			// Codes 131398 and 131399 have no case. Acceptance resumes at 131400 and stops after
			// 131405.
			case 131400:
				result = (global::proto.CMD.MainSvrCmd)131400;
				break;
			case 131401:
				result = (global::proto.CMD.MainSvrCmd)131401;
				break;
			case 131402:
				result = (global::proto.CMD.MainSvrCmd)131402;
				break;
			case 131403:
				result = (global::proto.CMD.MainSvrCmd)131403;
				break;
			case 131404:
				result = (global::proto.CMD.MainSvrCmd)131404;
				break;
			case 131405:
				result = (global::proto.CMD.MainSvrCmd)131405;
				break;
			// Codes 131406, 131407 and 131408 are rejected. This run is 131409 to 131418.
			case 131409:
				result = (global::proto.CMD.MainSvrCmd)131409;
				break;
			case 131410:
				result = (global::proto.CMD.MainSvrCmd)131410;
				break;
			case 131411:
				result = (global::proto.CMD.MainSvrCmd)131411;
				break;
			case 131412:
				result = (global::proto.CMD.MainSvrCmd)131412;
				break;
			case 131413:
				result = (global::proto.CMD.MainSvrCmd)131413;
				break;
			case 131414:
				result = (global::proto.CMD.MainSvrCmd)131414;
				break;
			case 131415:
				result = (global::proto.CMD.MainSvrCmd)131415;
				break;
			case 131416:
				result = (global::proto.CMD.MainSvrCmd)131416;
				break;
			case 131417:
				result = (global::proto.CMD.MainSvrCmd)131417;
				break;
			case 131418:
				result = (global::proto.CMD.MainSvrCmd)131418;
				break;
			// A run from 131424 to 131435, after a gap from 131419 to 131423.
			case 131424:
				result = (global::proto.CMD.MainSvrCmd)131424;
				break;
			case 131425:
				result = (global::proto.CMD.MainSvrCmd)131425;
				break;
			case 131426:
				result = (global::proto.CMD.MainSvrCmd)131426;
				break;
			case 131427:
				result = (global::proto.CMD.MainSvrCmd)131427;
				break;
			case 131428:
				result = (global::proto.CMD.MainSvrCmd)131428;
				break;
			case 131429:
				result = (global::proto.CMD.MainSvrCmd)131429;
				break;
			case 131430:
				result = (global::proto.CMD.MainSvrCmd)131430;
				break;
			case 131431:
				result = (global::proto.CMD.MainSvrCmd)131431;
				break;
			case 131432:
				result = (global::proto.CMD.MainSvrCmd)131432;
				break;
			case 131433:
				result = (global::proto.CMD.MainSvrCmd)131433;
				break;
			case 131434:
				result = (global::proto.CMD.MainSvrCmd)131434;
				break;
			case 131435:
				result = (global::proto.CMD.MainSvrCmd)131435;
				break;
			// Codes 131444 to 131449 are accepted. Codes 131436 to 131443 fall to default.
			case 131444:
				result = (global::proto.CMD.MainSvrCmd)131444;
				break;
			case 131445:
				result = (global::proto.CMD.MainSvrCmd)131445;
				break;
			case 131446:
				result = (global::proto.CMD.MainSvrCmd)131446;
				break;
			case 131447:
				result = (global::proto.CMD.MainSvrCmd)131447;
				break;
			case 131448:
				result = (global::proto.CMD.MainSvrCmd)131448;
				break;
			case 131449:
				result = (global::proto.CMD.MainSvrCmd)131449;
				break;
			// Only two codes, 131584 and 131585, are accepted in this range. Everything from
			// 131450 to 131583 is rejected.
			case 131584:
				result = (global::proto.CMD.MainSvrCmd)131584;
				break;
			case 131585:
				result = (global::proto.CMD.MainSvrCmd)131585;
				break;
			// Here the list jumps to 135168, so codes 131586 through 135167 are rejected. From
			// this point the codes are no longer all consecutive: 135169, 135171 to 135173, 135175
			// and other single values are skipped. Each number in this block must therefore be
			// checked on its own rather than assumed from its neighbours.
			case 135168:
				result = (global::proto.CMD.MainSvrCmd)135168;
				break;
			// Codes 135168 and 135170 are accepted, but 135169 between them is not. Tracing 135169
			// through the switch finds no case, so it ends in default.
			case 135170:
				result = (global::proto.CMD.MainSvrCmd)135170;
				break;
			case 135174:
				result = (global::proto.CMD.MainSvrCmd)135174;
				break;
			case 135176:
				result = (global::proto.CMD.MainSvrCmd)135176;
				break;
			case 135182:
				result = (global::proto.CMD.MainSvrCmd)135182;
				break;
			case 135183:
				result = (global::proto.CMD.MainSvrCmd)135183;
				break;
			case 135186:
				result = (global::proto.CMD.MainSvrCmd)135186;
				break;
			case 135187:
				result = (global::proto.CMD.MainSvrCmd)135187;
				break;
			case 135190:
				result = (global::proto.CMD.MainSvrCmd)135190;
				break;
			case 135196:
				result = (global::proto.CMD.MainSvrCmd)135196;
				break;
			case 135198:
				result = (global::proto.CMD.MainSvrCmd)135198;
				break;
			case 135199:
				result = (global::proto.CMD.MainSvrCmd)135199;
				break;
			// From 135198 the list runs through 135203 without a break. Then 135204 and 135205 are
			// missing, and acceptance resumes at 135206 and continues through 135219.
			case 135200:
				result = (global::proto.CMD.MainSvrCmd)135200;
				break;
			case 135201:
				result = (global::proto.CMD.MainSvrCmd)135201;
				break;
			case 135202:
				result = (global::proto.CMD.MainSvrCmd)135202;
				break;
			case 135203:
				result = (global::proto.CMD.MainSvrCmd)135203;
				break;
			case 135206:
				result = (global::proto.CMD.MainSvrCmd)135206;
				break;
			case 135207:
				result = (global::proto.CMD.MainSvrCmd)135207;
				break;
			case 135208:
				result = (global::proto.CMD.MainSvrCmd)135208;
				break;
			case 135209:
				result = (global::proto.CMD.MainSvrCmd)135209;
				break;
			case 135210:
				result = (global::proto.CMD.MainSvrCmd)135210;
				break;
			case 135211:
				result = (global::proto.CMD.MainSvrCmd)135211;
				break;
			case 135212:
				result = (global::proto.CMD.MainSvrCmd)135212;
				break;
			case 135213:
				result = (global::proto.CMD.MainSvrCmd)135213;
				break;
			case 135214:
				result = (global::proto.CMD.MainSvrCmd)135214;
				break;
			case 135215:
				result = (global::proto.CMD.MainSvrCmd)135215;
				break;
			case 135216:
				result = (global::proto.CMD.MainSvrCmd)135216;
				break;
			case 135217:
				result = (global::proto.CMD.MainSvrCmd)135217;
				break;
			case 135218:
				result = (global::proto.CMD.MainSvrCmd)135218;
				break;
			case 135219:
				result = (global::proto.CMD.MainSvrCmd)135219;
				break;
			// Code 135232 is accepted but 135233 is not. After 135237, only the even codes 135242
			// through 135250 are listed, so odd values between them, such as 135243, are rejected.
			case 135232:
				result = (global::proto.CMD.MainSvrCmd)135232;
				break;
			case 135234:
				result = (global::proto.CMD.MainSvrCmd)135234;
				break;
			case 135235:
				result = (global::proto.CMD.MainSvrCmd)135235;
				break;
			case 135236:
				result = (global::proto.CMD.MainSvrCmd)135236;
				break;
			case 135237:
				result = (global::proto.CMD.MainSvrCmd)135237;
				break;
			case 135242:
				result = (global::proto.CMD.MainSvrCmd)135242;
				break;
			case 135244:
				result = (global::proto.CMD.MainSvrCmd)135244;
				break;
			case 135246:
				result = (global::proto.CMD.MainSvrCmd)135246;
				break;
			case 135248:
				result = (global::proto.CMD.MainSvrCmd)135248;
				break;
			case 135250:
				result = (global::proto.CMD.MainSvrCmd)135250;
				break;
			// Codes 135328 through 135334 are accepted, 135335 is missing, 135336 to 135338 are
			// accepted, 135339 is missing, and 135340 and 135341 close the block. Code 135339
			// therefore reaches default.
			case 135328:
				result = (global::proto.CMD.MainSvrCmd)135328;
				break;
			case 135329:
				result = (global::proto.CMD.MainSvrCmd)135329;
				break;
			case 135330:
				result = (global::proto.CMD.MainSvrCmd)135330;
				break;
			case 135331:
				result = (global::proto.CMD.MainSvrCmd)135331;
				break;
			case 135332:
				result = (global::proto.CMD.MainSvrCmd)135332;
				break;
			case 135333:
				result = (global::proto.CMD.MainSvrCmd)135333;
				break;
			case 135334:
				result = (global::proto.CMD.MainSvrCmd)135334;
				break;
			case 135336:
				result = (global::proto.CMD.MainSvrCmd)135336;
				break;
			case 135337:
				result = (global::proto.CMD.MainSvrCmd)135337;
				break;
			case 135338:
				result = (global::proto.CMD.MainSvrCmd)135338;
				break;
			case 135340:
				result = (global::proto.CMD.MainSvrCmd)135340;
				break;
			case 135341:
				result = (global::proto.CMD.MainSvrCmd)135341;
				break;
			// The list jumps to 172032. All codes between 135342 and 172031 are rejected. This run
			// covers 172032 to 172041.
			case 172032:
				result = (global::proto.CMD.MainSvrCmd)172032;
				break;
			case 172033:
				result = (global::proto.CMD.MainSvrCmd)172033;
				break;
			case 172034:
				result = (global::proto.CMD.MainSvrCmd)172034;
				break;
			case 172035:
				result = (global::proto.CMD.MainSvrCmd)172035;
				break;
			case 172036:
				result = (global::proto.CMD.MainSvrCmd)172036;
				break;
			case 172037:
				result = (global::proto.CMD.MainSvrCmd)172037;
				break;
			case 172038:
				result = (global::proto.CMD.MainSvrCmd)172038;
				break;
			case 172039:
				result = (global::proto.CMD.MainSvrCmd)172039;
				break;
			case 172040:
				result = (global::proto.CMD.MainSvrCmd)172040;
				break;
			case 172041:
				result = (global::proto.CMD.MainSvrCmd)172041;
				break;
			// Codes 172042 to 172047 have no case. Only 172048 and 172049 are accepted before the
			// next gap.
			case 172048:
				result = (global::proto.CMD.MainSvrCmd)172048;
				break;
			case 172049:
				result = (global::proto.CMD.MainSvrCmd)172049;
				break;
			// A run starting at 172288, after a gap from 172050 to 172287. It continues to 172313.
			case 172288:
				result = (global::proto.CMD.MainSvrCmd)172288;
				break;
			case 172289:
				result = (global::proto.CMD.MainSvrCmd)172289;
				break;
			case 172290:
				result = (global::proto.CMD.MainSvrCmd)172290;
				break;
			case 172291:
				result = (global::proto.CMD.MainSvrCmd)172291;
				break;
			case 172292:
				result = (global::proto.CMD.MainSvrCmd)172292;
				break;
			case 172293:
				result = (global::proto.CMD.MainSvrCmd)172293;
				break;
			case 172294:
				result = (global::proto.CMD.MainSvrCmd)172294;
				break;
			case 172295:
				result = (global::proto.CMD.MainSvrCmd)172295;
				break;
			case 172296:
				result = (global::proto.CMD.MainSvrCmd)172296;
				break;
			case 172297:
				result = (global::proto.CMD.MainSvrCmd)172297;
				break;
			case 172298:
				result = (global::proto.CMD.MainSvrCmd)172298;
				break;
			case 172299:
				result = (global::proto.CMD.MainSvrCmd)172299;
				break;
			case 172300:
				result = (global::proto.CMD.MainSvrCmd)172300;
				break;
			case 172301:
				result = (global::proto.CMD.MainSvrCmd)172301;
				break;
			case 172302:
				result = (global::proto.CMD.MainSvrCmd)172302;
				break;
			case 172303:
				result = (global::proto.CMD.MainSvrCmd)172303;
				break;
			case 172304:
				result = (global::proto.CMD.MainSvrCmd)172304;
				break;
			case 172305:
				result = (global::proto.CMD.MainSvrCmd)172305;
				break;
			case 172306:
				result = (global::proto.CMD.MainSvrCmd)172306;
				break;
			case 172307:
				result = (global::proto.CMD.MainSvrCmd)172307;
				break;
			case 172308:
				result = (global::proto.CMD.MainSvrCmd)172308;
				break;
			case 172309:
				result = (global::proto.CMD.MainSvrCmd)172309;
				break;
			case 172310:
				result = (global::proto.CMD.MainSvrCmd)172310;
				break;
			case 172311:
				result = (global::proto.CMD.MainSvrCmd)172311;
				break;
			case 172312:
				result = (global::proto.CMD.MainSvrCmd)172312;
				break;
			case 172313:
				result = (global::proto.CMD.MainSvrCmd)172313;
				break;
			// Codes 172314 and 172315 are missing. Acceptance resumes at 172316 and continues
			// through 172345.
			case 172316:
				result = (global::proto.CMD.MainSvrCmd)172316;
				break;
			case 172317:
				result = (global::proto.CMD.MainSvrCmd)172317;
				break;
			case 172318:
				result = (global::proto.CMD.MainSvrCmd)172318;
				break;
			case 172319:
				result = (global::proto.CMD.MainSvrCmd)172319;
				break;
			case 172320:
				result = (global::proto.CMD.MainSvrCmd)172320;
				break;
			case 172321:
				result = (global::proto.CMD.MainSvrCmd)172321;
				break;
			case 172322:
				result = (global::proto.CMD.MainSvrCmd)172322;
				break;
			case 172323:
				result = (global::proto.CMD.MainSvrCmd)172323;
				break;
			case 172324:
				result = (global::proto.CMD.MainSvrCmd)172324;
				break;
			case 172325:
				result = (global::proto.CMD.MainSvrCmd)172325;
				break;
			case 172326:
				result = (global::proto.CMD.MainSvrCmd)172326;
				break;
			case 172327:
				result = (global::proto.CMD.MainSvrCmd)172327;
				break;
			case 172328:
				result = (global::proto.CMD.MainSvrCmd)172328;
				break;
			case 172329:
				result = (global::proto.CMD.MainSvrCmd)172329;
				break;
			case 172330:
				result = (global::proto.CMD.MainSvrCmd)172330;
				break;
			case 172331:
				result = (global::proto.CMD.MainSvrCmd)172331;
				break;
			case 172332:
				result = (global::proto.CMD.MainSvrCmd)172332;
				break;
			case 172333:
				result = (global::proto.CMD.MainSvrCmd)172333;
				break;
			case 172334:
				result = (global::proto.CMD.MainSvrCmd)172334;
				break;
			case 172335:
				result = (global::proto.CMD.MainSvrCmd)172335;
				break;
			case 172336:
				result = (global::proto.CMD.MainSvrCmd)172336;
				break;
			case 172337:
				result = (global::proto.CMD.MainSvrCmd)172337;
				break;
			case 172338:
				result = (global::proto.CMD.MainSvrCmd)172338;
				break;
			case 172339:
				result = (global::proto.CMD.MainSvrCmd)172339;
				break;
			case 172340:
				result = (global::proto.CMD.MainSvrCmd)172340;
				break;
			case 172341:
				result = (global::proto.CMD.MainSvrCmd)172341;
				break;
			case 172342:
				result = (global::proto.CMD.MainSvrCmd)172342;
				break;
			case 172343:
				result = (global::proto.CMD.MainSvrCmd)172343;
				break;
			case 172344:
				result = (global::proto.CMD.MainSvrCmd)172344;
				break;
			case 172345:
				result = (global::proto.CMD.MainSvrCmd)172345;
				break;
			// Codes 172346 to 172351 are rejected. The final run is 172352 through 172371.
			case 172352:
				result = (global::proto.CMD.MainSvrCmd)172352;
				break;
			case 172353:
				result = (global::proto.CMD.MainSvrCmd)172353;
				break;
			case 172354:
				result = (global::proto.CMD.MainSvrCmd)172354;
				break;
			case 172355:
				result = (global::proto.CMD.MainSvrCmd)172355;
				break;
			case 172356:
				result = (global::proto.CMD.MainSvrCmd)172356;
				break;
			case 172357:
				result = (global::proto.CMD.MainSvrCmd)172357;
				break;
			case 172358:
				result = (global::proto.CMD.MainSvrCmd)172358;
				break;
			case 172359:
				result = (global::proto.CMD.MainSvrCmd)172359;
				break;
			case 172360:
				result = (global::proto.CMD.MainSvrCmd)172360;
				break;
			case 172361:
				result = (global::proto.CMD.MainSvrCmd)172361;
				break;
			case 172362:
				result = (global::proto.CMD.MainSvrCmd)172362;
				break;
			case 172363:
				result = (global::proto.CMD.MainSvrCmd)172363;
				break;
			case 172364:
				result = (global::proto.CMD.MainSvrCmd)172364;
				break;
			case 172365:
				result = (global::proto.CMD.MainSvrCmd)172365;
				break;
			case 172366:
				result = (global::proto.CMD.MainSvrCmd)172366;
				break;
			case 172367:
				result = (global::proto.CMD.MainSvrCmd)172367;
				break;
			case 172368:
				result = (global::proto.CMD.MainSvrCmd)172368;
				break;
			case 172369:
				result = (global::proto.CMD.MainSvrCmd)172369;
				break;
			case 172370:
				result = (global::proto.CMD.MainSvrCmd)172370;
				break;
			// Code 172371 is the highest accepted value. Anything above it, such as 172372, finds
			// no case and goes to default.
			case 172371:
				result = (global::proto.CMD.MainSvrCmd)172371;
				break;
		// Reached for any number not listed above, including zero, negative values and every value
		// inside a gap.
		default:
				// Passes the enum type and the rejected code to the reader, which reports them as
				// an enum mapping error. In protobuf-net this call throws, so the caller sees an
				// exception carrying the unmatched value rather than receiving a made-up enum
				// value.
				reader.ThrowEnumException(typeof(global::proto.CMD.MainSvrCmd), code);
				// C# forbids control falling out of a switch section, and flow analysis treats the
				// call above as one that may return, so the break is still required. If the call
				// did return, result would keep the zero value it was given at its declaration.
				break;
		}

			// Returns the matched enum value. Because each case produces it with a direct cast, no
			// lookup table is consulted and no memory is allocated.
			return result;
		}
	}
}
