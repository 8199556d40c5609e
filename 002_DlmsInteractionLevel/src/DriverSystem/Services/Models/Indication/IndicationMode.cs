/*
 * Names the quantities an indication mode can select, as 197 values numbered 0 through 196 with no
 * gaps or duplicates. Every member except Unknown carries a LocalizedDescription attribute that
 * pairs a string with the Resources type. The members sit in regular blocks: groups of eight
 * tariffs, per-phase groups, and groups of twelve billing periods. Because of this, a member's
 * number follows from where its block starts and its position inside that block, as the comments
 * below trace. The file holds no methods or state; it is plain data whose numbering is fixed by
 * explicit assignments.
 */
using Dlms.InteractionLevel.Extensions;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Indication
{
	/// <summary>
	/// The underlying type is int, since none is declared. Each member's value is set explicitly,
	/// so moving members around in the text leaves their numbers unchanged. A new member needs an
	/// unused value, because C# accepts a repeated value silently and the two names would then
	/// compare equal. Casting an int to this type keeps any number, so a value outside 0..196
	/// survives the cast as an unnamed value. Enum.IsDefined is the standard check for that case.
	/// </summary>
	public enum IndicationMode
	{
		/// <summary>
		/// Value 0, so it is what default(IndicationMode) and an unassigned field of this type
		/// hold. It is the only member without a LocalizedDescription attribute, so code that reads
		/// that attribute finds none on it.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// First of six tariff blocks spanning 1 through 48. Each block holds T1 to T8 in order,
		/// and the blocks run APlus, AMinus, AAbs, RPlus, RMinus, RAbs. A member's value is
		/// blockIndex * 8 + tariff. For example, AccumulatedEnergyRPlusT3 has block index 3 and
		/// tariff 3, giving 3 * 8 + 3 = 27, which matches its assignment. Here the block index is
		/// 0, so each value equals its tariff number.
		/// </summary>
		[LocalizedDescription("AccumulatedEnergyAPlusT1", typeof(Resources))]
		AccumulatedEnergyAPlusT1 = 1,
		[LocalizedDescription("AccumulatedEnergyAPlusT2", typeof(Resources))]
		AccumulatedEnergyAPlusT2 = 2,
		[LocalizedDescription("AccumulatedEnergyAPlusT3", typeof(Resources))]
		AccumulatedEnergyAPlusT3 = 3,
		[LocalizedDescription("AccumulatedEnergyAPlusT4", typeof(Resources))]
		AccumulatedEnergyAPlusT4 = 4,
		[LocalizedDescription("AccumulatedEnergyAPlusT5", typeof(Resources))]
		AccumulatedEnergyAPlusT5 = 5,
		[LocalizedDescription("AccumulatedEnergyAPlusT6", typeof(Resources))]
		AccumulatedEnergyAPlusT6 = 6,
		[LocalizedDescription("AccumulatedEnergyAPlusT7", typeof(Resources))]
		AccumulatedEnergyAPlusT7 = 7,
		[LocalizedDescription("AccumulatedEnergyAPlusT8", typeof(Resources))]
		AccumulatedEnergyAPlusT8 = 8,
		/// <summary>
		/// Block index 1, values 9 to 16. For example, T5 is 1 * 8 + 5 = 13.
		/// </summary>
		[LocalizedDescription("AccumulatedEnergyAMinusT1", typeof(Resources))]
		AccumulatedEnergyAMinusT1 = 9,
		[LocalizedDescription("AccumulatedEnergyAMinusT2", typeof(Resources))]
		AccumulatedEnergyAMinusT2 = 10,
		[LocalizedDescription("AccumulatedEnergyAMinusT3", typeof(Resources))]
		AccumulatedEnergyAMinusT3 = 11,
		[LocalizedDescription("AccumulatedEnergyAMinusT4", typeof(Resources))]
		AccumulatedEnergyAMinusT4 = 12,
		[LocalizedDescription("AccumulatedEnergyAMinusT5", typeof(Resources))]
		AccumulatedEnergyAMinusT5 = 13,
		[LocalizedDescription("AccumulatedEnergyAMinusT6", typeof(Resources))]
		AccumulatedEnergyAMinusT6 = 14,
		[LocalizedDescription("AccumulatedEnergyAMinusT7", typeof(Resources))]
		AccumulatedEnergyAMinusT7 = 15,
		[LocalizedDescription("AccumulatedEnergyAMinusT8", typeof(Resources))]
		AccumulatedEnergyAMinusT8 = 16,
		/// <summary>
		/// Block index 2, values 17 to 24. The Abs block follows Minus, and the same Plus, Minus,
		/// Abs order repeats for the R blocks below.
		/// </summary>
		[LocalizedDescription("AccumulatedEnergyAAbsT1", typeof(Resources))]
		AccumulatedEnergyAAbsT1 = 17,
		[LocalizedDescription("AccumulatedEnergyAAbsT2", typeof(Resources))]
		AccumulatedEnergyAAbsT2 = 18,
		[LocalizedDescription("AccumulatedEnergyAAbsT3", typeof(Resources))]
		AccumulatedEnergyAAbsT3 = 19,
		[LocalizedDescription("AccumulatedEnergyAAbsT4", typeof(Resources))]
		AccumulatedEnergyAAbsT4 = 20,
		[LocalizedDescription("AccumulatedEnergyAAbsT5", typeof(Resources))]
		AccumulatedEnergyAAbsT5 = 21,
		[LocalizedDescription("AccumulatedEnergyAAbsT6", typeof(Resources))]
		AccumulatedEnergyAAbsT6 = 22,
		[LocalizedDescription("AccumulatedEnergyAAbsT7", typeof(Resources))]
		AccumulatedEnergyAAbsT7 = 23,
		[LocalizedDescription("AccumulatedEnergyAAbsT8", typeof(Resources))]
		AccumulatedEnergyAAbsT8 = 24,
		/// <summary>
		/// Block index 3, values 25 to 32. T8 here is 3 * 8 + 8 = 32.
		/// </summary>
		[LocalizedDescription("AccumulatedEnergyRPlusT1", typeof(Resources))]
		AccumulatedEnergyRPlusT1 = 25,
		[LocalizedDescription("AccumulatedEnergyRPlusT2", typeof(Resources))]
		AccumulatedEnergyRPlusT2 = 26,
		[LocalizedDescription("AccumulatedEnergyRPlusT3", typeof(Resources))]
		AccumulatedEnergyRPlusT3 = 27,
		[LocalizedDescription("AccumulatedEnergyRPlusT4", typeof(Resources))]
		AccumulatedEnergyRPlusT4 = 28,
		[LocalizedDescription("AccumulatedEnergyRPlusT5", typeof(Resources))]
		AccumulatedEnergyRPlusT5 = 29,
		[LocalizedDescription("AccumulatedEnergyRPlusT6", typeof(Resources))]
		AccumulatedEnergyRPlusT6 = 30,
		[LocalizedDescription("AccumulatedEnergyRPlusT7", typeof(Resources))]
		AccumulatedEnergyRPlusT7 = 31,
		[LocalizedDescription("AccumulatedEnergyRPlusT8", typeof(Resources))]
		AccumulatedEnergyRPlusT8 = 32,
		/// <summary>
		/// Block index 4, values 33 to 40. T1 is 4 * 8 + 1 = 33.
		/// </summary>
		[LocalizedDescription("AccumulatedEnergyRMinusT1", typeof(Resources))]
		AccumulatedEnergyRMinusT1 = 33,
		[LocalizedDescription("AccumulatedEnergyRMinusT2", typeof(Resources))]
		AccumulatedEnergyRMinusT2 = 34,
		[LocalizedDescription("AccumulatedEnergyRMinusT3", typeof(Resources))]
		AccumulatedEnergyRMinusT3 = 35,
		[LocalizedDescription("AccumulatedEnergyRMinusT4", typeof(Resources))]
		AccumulatedEnergyRMinusT4 = 36,
		[LocalizedDescription("AccumulatedEnergyRMinusT5", typeof(Resources))]
		AccumulatedEnergyRMinusT5 = 37,
		[LocalizedDescription("AccumulatedEnergyRMinusT6", typeof(Resources))]
		AccumulatedEnergyRMinusT6 = 38,
		[LocalizedDescription("AccumulatedEnergyRMinusT7", typeof(Resources))]
		AccumulatedEnergyRMinusT7 = 39,
		[LocalizedDescription("AccumulatedEnergyRMinusT8", typeof(Resources))]
		AccumulatedEnergyRMinusT8 = 40,
		/// <summary>
		/// Block index 5 is the last tariff block, values 41 to 48. The next value, 49, starts the
		/// totals.
		/// </summary>
		[LocalizedDescription("AccumulatedEnergyRAbsT1", typeof(Resources))]
		AccumulatedEnergyRAbsT1 = 41,
		[LocalizedDescription("AccumulatedEnergyRAbsT2", typeof(Resources))]
		AccumulatedEnergyRAbsT2 = 42,
		[LocalizedDescription("AccumulatedEnergyRAbsT3", typeof(Resources))]
		AccumulatedEnergyRAbsT3 = 43,
		[LocalizedDescription("AccumulatedEnergyRAbsT4", typeof(Resources))]
		AccumulatedEnergyRAbsT4 = 44,
		[LocalizedDescription("AccumulatedEnergyRAbsT5", typeof(Resources))]
		AccumulatedEnergyRAbsT5 = 45,
		[LocalizedDescription("AccumulatedEnergyRAbsT6", typeof(Resources))]
		AccumulatedEnergyRAbsT6 = 46,
		[LocalizedDescription("AccumulatedEnergyRAbsT7", typeof(Resources))]
		AccumulatedEnergyRAbsT7 = 47,
		[LocalizedDescription("AccumulatedEnergyRAbsT8", typeof(Resources))]
		AccumulatedEnergyRAbsT8 = 48,
		/// <summary>
		/// Six totals, 49 to 54, in the same APlus, AMinus, AAbs, RPlus, RMinus, RAbs order as the
		/// tariff blocks. Total k therefore sits at 49 + k, where k is the block index used above.
		/// RPlus has k = 3, giving 52.
		/// </summary>
		[LocalizedDescription("TotalAccumulatedEnergyAPlus", typeof(Resources))]
		TotalAccumulatedEnergyAPlus = 49,
		[LocalizedDescription("TotalAccumulatedEnergyAMinus", typeof(Resources))]
		TotalAccumulatedEnergyAMinus = 50,
		[LocalizedDescription("TotalAccumulatedEnergyAAbs", typeof(Resources))]
		TotalAccumulatedEnergyAAbs = 51,
		[LocalizedDescription("TotalAccumulatedEnergyRPlus", typeof(Resources))]
		TotalAccumulatedEnergyRPlus = 52,
		[LocalizedDescription("TotalAccumulatedEnergyRMinus", typeof(Resources))]
		TotalAccumulatedEnergyRMinus = 53,
		[LocalizedDescription("TotalAccumulatedEnergyRAbs", typeof(Resources))]
		TotalAccumulatedEnergyRAbs = 54,
		/// <summary>
		/// Three power blocks of ten values each start here: 55 for ActivePower, 65 for
		/// ReactivePower and 75 for FullPower. Within a block, each phase takes three slots (plain,
		/// then Avg, then Max), and Summ takes the tenth slot with no Avg or Max. The value is 55 +
		/// quantity * 10 + (phase - 1) * 3 + kind, where quantity is 0, 1 or 2 and kind is 0, 1 or
		/// 2. For example, ReactivePowerPhase2Max is 55 + 10 + 3 + 2 = 70.
		/// </summary>
		[LocalizedDescription("ActivePowerPhase1", typeof(Resources))]
		ActivePowerPhase1 = 55,
		[LocalizedDescription("ActivePowerPhase1Avg", typeof(Resources))]
		ActivePowerPhase1Avg = 56,
		[LocalizedDescription("ActivePowerPhase1Max", typeof(Resources))]
		ActivePowerPhase1Max = 57,
		[LocalizedDescription("ActivePowerPhase2", typeof(Resources))]
		ActivePowerPhase2 = 58,
		[LocalizedDescription("ActivePowerPhase2Avg", typeof(Resources))]
		ActivePowerPhase2Avg = 59,
		[LocalizedDescription("ActivePowerPhase2Max", typeof(Resources))]
		ActivePowerPhase2Max = 60,
		[LocalizedDescription("ActivePowerPhase3", typeof(Resources))]
		ActivePowerPhase3 = 61,
		[LocalizedDescription("ActivePowerPhase3Avg", typeof(Resources))]
		ActivePowerPhase3Avg = 62,
		[LocalizedDescription("ActivePowerPhase3Max", typeof(Resources))]
		ActivePowerPhase3Max = 63,
		/// <summary>
		/// The tenth slot of the active block: 55 + 9 = 64. It has no per-phase index and no Avg or
		/// Max partner.
		/// </summary>
		[LocalizedDescription("ActivePowerSumm", typeof(Resources))]
		ActivePowerSumm = 64,
		/// <summary>
		/// Quantity 1 of the power blocks, values 65 to 74. ReactivePowerPhase1 is 55 + 10 + 0 + 0
		/// = 65.
		/// </summary>
		[LocalizedDescription("ReactivePowerPhase1", typeof(Resources))]
		ReactivePowerPhase1 = 65,
		[LocalizedDescription("ReactivePowerPhase1Avg", typeof(Resources))]
		ReactivePowerPhase1Avg = 66,
		[LocalizedDescription("ReactivePowerPhase1Max", typeof(Resources))]
		ReactivePowerPhase1Max = 67,
		[LocalizedDescription("ReactivePowerPhase2", typeof(Resources))]
		ReactivePowerPhase2 = 68,
		[LocalizedDescription("ReactivePowerPhase2Avg", typeof(Resources))]
		ReactivePowerPhase2Avg = 69,
		[LocalizedDescription("ReactivePowerPhase2Max", typeof(Resources))]
		ReactivePowerPhase2Max = 70,
		[LocalizedDescription("ReactivePowerPhase3", typeof(Resources))]
		ReactivePowerPhase3 = 71,
		[LocalizedDescription("ReactivePowerPhase3Avg", typeof(Resources))]
		ReactivePowerPhase3Avg = 72,
		[LocalizedDescription("ReactivePowerPhase3Max", typeof(Resources))]
		ReactivePowerPhase3Max = 73,
		[LocalizedDescription("ReactivePowerSumm", typeof(Resources))]
		ReactivePowerSumm = 74,
		/// <summary>
		/// Quantity 2, values 75 to 84. FullPowerSumm is 55 + 20 + 9 = 84, the last power value.
		/// </summary>
		[LocalizedDescription("FullPowerPhase1", typeof(Resources))]
		FullPowerPhase1 = 75,
		[LocalizedDescription("FullPowerPhase1Avg", typeof(Resources))]
		FullPowerPhase1Avg = 76,
		[LocalizedDescription("FullPowerPhase1Max", typeof(Resources))]
		FullPowerPhase1Max = 77,
		[LocalizedDescription("FullPowerPhase2", typeof(Resources))]
		FullPowerPhase2 = 78,
		[LocalizedDescription("FullPowerPhase2Avg", typeof(Resources))]
		FullPowerPhase2Avg = 79,
		[LocalizedDescription("FullPowerPhase2Max", typeof(Resources))]
		FullPowerPhase2Max = 80,
		[LocalizedDescription("FullPowerPhase3", typeof(Resources))]
		FullPowerPhase3 = 81,
		[LocalizedDescription("FullPowerPhase3Avg", typeof(Resources))]
		FullPowerPhase3Avg = 82,
		[LocalizedDescription("FullPowerPhase3Max", typeof(Resources))]
		FullPowerPhase3Max = 83,
		[LocalizedDescription("FullPowerSumm", typeof(Resources))]
		FullPowerSumm = 84,
		/// <summary>
		/// Unlike the power blocks, the PowerFactor and Tg groups have one value per phase and no
		/// Avg or Max, followed by Summ. PowerFactorPhaseN is 84 + N, so phase 3 is 87 and Summ is
		/// 88.
		/// </summary>
		[LocalizedDescription("PowerFactorPhase1", typeof(Resources))]
		PowerFactorPhase1 = 85,
		[LocalizedDescription("PowerFactorPhase2", typeof(Resources))]
		PowerFactorPhase2 = 86,
		[LocalizedDescription("PowerFactorPhase3", typeof(Resources))]
		PowerFactorPhase3 = 87,
		[LocalizedDescription("PowerFactorSumm", typeof(Resources))]
		PowerFactorSumm = 88,
		/// <summary>
		/// Same four-member shape as PowerFactor, four values later. TgPhaseN is 88 + N, and TgSumm
		/// is 92.
		/// </summary>
		[LocalizedDescription("TgPhase1", typeof(Resources))]
		TgPhase1 = 89,
		[LocalizedDescription("TgPhase2", typeof(Resources))]
		TgPhase2 = 90,
		[LocalizedDescription("TgPhase3", typeof(Resources))]
		TgPhase3 = 91,
		[LocalizedDescription("TgSumm", typeof(Resources))]
		TgSumm = 92,
		/// <summary>
		/// Voltage and amperage each have three per-phase members and no Summ member. Voltage phase
		/// N is 92 + N, and amperage phase N is 95 + N.
		/// </summary>
		[LocalizedDescription("CurrentPhaseVoltagePhase1", typeof(Resources))]
		CurrentPhaseVoltagePhase1 = 93,
		[LocalizedDescription("CurrentPhaseVoltagePhase2", typeof(Resources))]
		CurrentPhaseVoltagePhase2 = 94,
		[LocalizedDescription("CurrentPhaseVoltagePhase3", typeof(Resources))]
		CurrentPhaseVoltagePhase3 = 95,
		/// <summary>
		/// Amperage follows voltage directly. Phase 1 is 95 + 1 = 96 and phase 3 is 98.
		/// </summary>
		[LocalizedDescription("CurrentPhaseAmperagePhase1", typeof(Resources))]
		CurrentPhaseAmperagePhase1 = 96,
		[LocalizedDescription("CurrentPhaseAmperagePhase2", typeof(Resources))]
		CurrentPhaseAmperagePhase2 = 97,
		[LocalizedDescription("CurrentPhaseAmperagePhase3", typeof(Resources))]
		CurrentPhaseAmperagePhase3 = 98,
		/// <summary>
		/// Four half-hour averages, 99 to 102, ordered APlus, AMinus, RPlus, RMinus. There is no
		/// Abs entry here, unlike the tariff and total blocks, so the tariff-block index cannot be
		/// reused for these.
		/// </summary>
		[LocalizedDescription("AverageAPlusCurrentHalfHour", typeof(Resources))]
		AverageAPlusCurrentHalfHour = 99,
		[LocalizedDescription("AverageAMinusCurrentHalfHour", typeof(Resources))]
		AverageAMinusCurrentHalfHour = 100,
		[LocalizedDescription("AverageRPlusCurrentHalfHour", typeof(Resources))]
		AverageRPlusCurrentHalfHour = 101,
		[LocalizedDescription("AverageRMinusCurrentHalfHour", typeof(Resources))]
		AverageRMinusCurrentHalfHour = 102,
		/// <summary>
		/// The maximums mirror the averages one for one, four values later. Each Max member equals
		/// its Average counterpart plus 4; for example, RMinus goes from 102 to 106.
		/// </summary>
		[LocalizedDescription("MaxAPlusCurrentHalfHour", typeof(Resources))]
		MaxAPlusCurrentHalfHour = 103,
		[LocalizedDescription("MaxAMinusCurrentHalfHour", typeof(Resources))]
		MaxAMinusCurrentHalfHour = 104,
		[LocalizedDescription("MaxRPlusCurrentHalfHour", typeof(Resources))]
		MaxRPlusCurrentHalfHour = 105,
		[LocalizedDescription("MaxRMinusCurrentHalfHour", typeof(Resources))]
		MaxRMinusCurrentHalfHour = 106,
		/// <summary>
		/// For Frequency, Temperature, Date and Time only, the string passed to
		/// LocalizedDescription is the member name with Ind appended, not the name itself. Code or
		/// data that maps between the two cannot assume they are equal for these four members. All
		/// other attributed members pass exactly their own name.
		/// </summary>
		[LocalizedDescription("FrequencyInd", typeof(Resources))]
		Frequency = 107,
		[LocalizedDescription("TemperatureInd", typeof(Resources))]
		Temperature = 108,
		[LocalizedDescription("DateInd", typeof(Resources))]
		Date = 109,
		[LocalizedDescription("TimeInd", typeof(Resources))]
		Time = 110,
		/// <summary>
		/// BatteryVoltage passes its own name again, as does every member after it down to the end
		/// of the enum.
		/// </summary>
		[LocalizedDescription("BatteryVoltage", typeof(Resources))]
		BatteryVoltage = 111,
		/// <summary>
		/// Three event-profile members, 112 to 114, one each for NetworkQuality, Access and
		/// SelfDiagnostic.
		/// </summary>
		[LocalizedDescription("EventsFromNetworkQualityEventProfile", typeof(Resources))]
		EventsFromNetworkQualityEventProfile = 112,
		[LocalizedDescription("EventsFromAccessEventProfile", typeof(Resources))]
		EventsFromAccessEventProfile = 113,
		[LocalizedDescription("EventsFromSelfDiagnosticEventProfile", typeof(Resources))]
		EventsFromSelfDiagnosticEventProfile = 114,
		/// <summary>
		/// PhaseSequence and CurrentQuadrant, at 115 and 116, close the run of single members. 117
		/// starts the billing-period blocks.
		/// </summary>
		[LocalizedDescription("PhaseSequence", typeof(Resources))]
		PhaseSequence = 115,
		[LocalizedDescription("CurrentQuadrant", typeof(Resources))]
		CurrentQuadrant = 116,
		/// <summary>
		/// Four last-billing-period blocks of eight tariffs, 117 through 148, ordered active
		/// forward, active reverser, reactive forward, reactive reverser. The value is 117 + block
		/// * 8 + (tariff - 1). For example, ReactiveEnergyOfForwardDirectionLastBillingPeriodT4 has
		/// block 2 and tariff 4, giving 117 + 16 + 3 = 136. Both the member names and the strings
		/// spell Reverser the same way, so the pairing of name and string holds here too.
		/// </summary>
		[LocalizedDescription("ActiveEnergyOfForwardDirectionLastBillingPeriodT1", typeof(Resources))]
		ActiveEnergyOfForwardDirectionLastBillingPeriodT1 = 117,
		[LocalizedDescription("ActiveEnergyOfForwardDirectionLastBillingPeriodT2", typeof(Resources))]
		ActiveEnergyOfForwardDirectionLastBillingPeriodT2 = 118,
		[LocalizedDescription("ActiveEnergyOfForwardDirectionLastBillingPeriodT3", typeof(Resources))]
		ActiveEnergyOfForwardDirectionLastBillingPeriodT3 = 119,
		[LocalizedDescription("ActiveEnergyOfForwardDirectionLastBillingPeriodT4", typeof(Resources))]
		ActiveEnergyOfForwardDirectionLastBillingPeriodT4 = 120,
		[LocalizedDescription("ActiveEnergyOfForwardDirectionLastBillingPeriodT5", typeof(Resources))]
		ActiveEnergyOfForwardDirectionLastBillingPeriodT5 = 121,
		[LocalizedDescription("ActiveEnergyOfForwardDirectionLastBillingPeriodT6", typeof(Resources))]
		ActiveEnergyOfForwardDirectionLastBillingPeriodT6 = 122,
		[LocalizedDescription("ActiveEnergyOfForwardDirectionLastBillingPeriodT7", typeof(Resources))]
		ActiveEnergyOfForwardDirectionLastBillingPeriodT7 = 123,
		[LocalizedDescription("ActiveEnergyOfForwardDirectionLastBillingPeriodT8", typeof(Resources))]
		ActiveEnergyOfForwardDirectionLastBillingPeriodT8 = 124,
		/// <summary>
		/// Block 1, values 125 to 132. T1 is 117 + 8 + 0 = 125.
		/// </summary>
		[LocalizedDescription("ActiveEnergyOfReverserDirectionLastBillingPeriodT1", typeof(Resources))]
		ActiveEnergyOfReverserDirectionLastBillingPeriodT1 = 125,
		[LocalizedDescription("ActiveEnergyOfReverserDirectionLastBillingPeriodT2", typeof(Resources))]
		ActiveEnergyOfReverserDirectionLastBillingPeriodT2 = 126,
		[LocalizedDescription("ActiveEnergyOfReverserDirectionLastBillingPeriodT3", typeof(Resources))]
		ActiveEnergyOfReverserDirectionLastBillingPeriodT3 = 127,
		[LocalizedDescription("ActiveEnergyOfReverserDirectionLastBillingPeriodT4", typeof(Resources))]
		ActiveEnergyOfReverserDirectionLastBillingPeriodT4 = 128,
		[LocalizedDescription("ActiveEnergyOfReverserDirectionLastBillingPeriodT5", typeof(Resources))]
		ActiveEnergyOfReverserDirectionLastBillingPeriodT5 = 129,
		[LocalizedDescription("ActiveEnergyOfReverserDirectionLastBillingPeriodT6", typeof(Resources))]
		ActiveEnergyOfReverserDirectionLastBillingPeriodT6 = 130,
		[LocalizedDescription("ActiveEnergyOfReverserDirectionLastBillingPeriodT7", typeof(Resources))]
		ActiveEnergyOfReverserDirectionLastBillingPeriodT7 = 131,
		[LocalizedDescription("ActiveEnergyOfReverserDirectionLastBillingPeriodT8", typeof(Resources))]
		ActiveEnergyOfReverserDirectionLastBillingPeriodT8 = 132,
		/// <summary>
		/// Block 2, values 133 to 140. The same T1 to T8 layout applies, now for reactive energy.
		/// </summary>
		[LocalizedDescription("ReactiveEnergyOfForwardDirectionLastBillingPeriodT1", typeof(Resources))]
		ReactiveEnergyOfForwardDirectionLastBillingPeriodT1 = 133,
		[LocalizedDescription("ReactiveEnergyOfForwardDirectionLastBillingPeriodT2", typeof(Resources))]
		ReactiveEnergyOfForwardDirectionLastBillingPeriodT2 = 134,
		[LocalizedDescription("ReactiveEnergyOfForwardDirectionLastBillingPeriodT3", typeof(Resources))]
		ReactiveEnergyOfForwardDirectionLastBillingPeriodT3 = 135,
		[LocalizedDescription("ReactiveEnergyOfForwardDirectionLastBillingPeriodT4", typeof(Resources))]
		ReactiveEnergyOfForwardDirectionLastBillingPeriodT4 = 136,
		[LocalizedDescription("ReactiveEnergyOfForwardDirectionLastBillingPeriodT5", typeof(Resources))]
		ReactiveEnergyOfForwardDirectionLastBillingPeriodT5 = 137,
		[LocalizedDescription("ReactiveEnergyOfForwardDirectionLastBillingPeriodT6", typeof(Resources))]
		ReactiveEnergyOfForwardDirectionLastBillingPeriodT6 = 138,
		[LocalizedDescription("ReactiveEnergyOfForwardDirectionLastBillingPeriodT7", typeof(Resources))]
		ReactiveEnergyOfForwardDirectionLastBillingPeriodT7 = 139,
		[LocalizedDescription("ReactiveEnergyOfForwardDirectionLastBillingPeriodT8", typeof(Resources))]
		ReactiveEnergyOfForwardDirectionLastBillingPeriodT8 = 140,
		/// <summary>
		/// Block 3, values 141 to 148, ending the last-billing-period range. T8 is 117 + 24 + 7 =
		/// 148.
		/// </summary>
		[LocalizedDescription("ReactiveEnergyOfReverserDirectionLastBillingPeriodT1", typeof(Resources))]
		ReactiveEnergyOfReverserDirectionLastBillingPeriodT1 = 141,
		[LocalizedDescription("ReactiveEnergyOfReverserDirectionLastBillingPeriodT2", typeof(Resources))]
		ReactiveEnergyOfReverserDirectionLastBillingPeriodT2 = 142,
		[LocalizedDescription("ReactiveEnergyOfReverserDirectionLastBillingPeriodT3", typeof(Resources))]
		ReactiveEnergyOfReverserDirectionLastBillingPeriodT3 = 143,
		[LocalizedDescription("ReactiveEnergyOfReverserDirectionLastBillingPeriodT4", typeof(Resources))]
		ReactiveEnergyOfReverserDirectionLastBillingPeriodT4 = 144,
		[LocalizedDescription("ReactiveEnergyOfReverserDirectionLastBillingPeriodT5", typeof(Resources))]
		ReactiveEnergyOfReverserDirectionLastBillingPeriodT5 = 145,
		[LocalizedDescription("ReactiveEnergyOfReverserDirectionLastBillingPeriodT6", typeof(Resources))]
		ReactiveEnergyOfReverserDirectionLastBillingPeriodT6 = 146,
		[LocalizedDescription("ReactiveEnergyOfReverserDirectionLastBillingPeriodT7", typeof(Resources))]
		ReactiveEnergyOfReverserDirectionLastBillingPeriodT7 = 147,
		[LocalizedDescription("ReactiveEnergyOfReverserDirectionLastBillingPeriodT8", typeof(Resources))]
		ReactiveEnergyOfReverserDirectionLastBillingPeriodT8 = 148,
		/// <summary>
		/// Four consumption blocks of twelve, 149 through 196, ordered APlus, AMinus, RPlus, RMinus
		/// with no Abs block. Each block holds the current period first, then periods 1 through 11.
		/// The value is therefore 149 + block * 12 + period, counting the current period as 0. For
		/// example, ConsumptionRPlusAtBeginningOf5BillingPeriod has block 2, giving 149 + 24 + 5 =
		/// 178.
		/// </summary>
		[LocalizedDescription("ConsumptionAPlusAtBeginningOfCurrentBillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOfCurrentBillingPeriod = 149,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf1BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf1BillingPeriod = 150,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf2BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf2BillingPeriod = 151,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf3BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf3BillingPeriod = 152,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf4BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf4BillingPeriod = 153,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf5BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf5BillingPeriod = 154,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf6BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf6BillingPeriod = 155,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf7BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf7BillingPeriod = 156,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf8BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf8BillingPeriod = 157,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf9BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf9BillingPeriod = 158,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf10BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf10BillingPeriod = 159,
		[LocalizedDescription("ConsumptionAPlusAtBeginningOf11BillingPeriod", typeof(Resources))]
		ConsumptionAPlusAtBeginningOf11BillingPeriod = 160,
		/// <summary>
		/// Block 1, values 161 to 172. Period 11 is 149 + 12 + 11 = 172.
		/// </summary>
		[LocalizedDescription("ConsumptionAMinusAtBeginningOfCurrentBillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOfCurrentBillingPeriod = 161,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf1BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf1BillingPeriod = 162,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf2BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf2BillingPeriod = 163,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf3BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf3BillingPeriod = 164,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf4BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf4BillingPeriod = 165,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf5BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf5BillingPeriod = 166,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf6BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf6BillingPeriod = 167,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf7BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf7BillingPeriod = 168,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf8BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf8BillingPeriod = 169,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf9BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf9BillingPeriod = 170,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf10BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf10BillingPeriod = 171,
		[LocalizedDescription("ConsumptionAMinusAtBeginningOf11BillingPeriod", typeof(Resources))]
		ConsumptionAMinusAtBeginningOf11BillingPeriod = 172,
		/// <summary>
		/// Block 2, values 173 to 184. The current period is 149 + 24 + 0 = 173.
		/// </summary>
		[LocalizedDescription("ConsumptionRPlusAtBeginningOfCurrentBillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOfCurrentBillingPeriod = 173,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf1BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf1BillingPeriod = 174,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf2BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf2BillingPeriod = 175,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf3BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf3BillingPeriod = 176,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf4BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf4BillingPeriod = 177,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf5BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf5BillingPeriod = 178,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf6BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf6BillingPeriod = 179,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf7BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf7BillingPeriod = 180,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf8BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf8BillingPeriod = 181,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf9BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf9BillingPeriod = 182,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf10BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf10BillingPeriod = 183,
		[LocalizedDescription("ConsumptionRPlusAtBeginningOf11BillingPeriod", typeof(Resources))]
		ConsumptionRPlusAtBeginningOf11BillingPeriod = 184,
		/// <summary>
		/// Block 3, values 185 to 196. ConsumptionRMinusAtBeginningOf11BillingPeriod is 149 + 36 +
		/// 11 = 196, the highest value in the enum, so the next unused value is 197.
		/// </summary>
		[LocalizedDescription("ConsumptionRMinusAtBeginningOfCurrentBillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOfCurrentBillingPeriod = 185,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf1BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf1BillingPeriod = 186,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf2BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf2BillingPeriod = 187,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf3BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf3BillingPeriod = 188,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf4BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf4BillingPeriod = 189,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf5BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf5BillingPeriod = 190,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf6BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf6BillingPeriod = 191,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf7BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf7BillingPeriod = 192,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf8BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf8BillingPeriod = 193,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf9BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf9BillingPeriod = 194,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf10BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf10BillingPeriod = 195,
		[LocalizedDescription("ConsumptionRMinusAtBeginningOf11BillingPeriod", typeof(Resources))]
		ConsumptionRMinusAtBeginningOf11BillingPeriod = 196,
	}
}
