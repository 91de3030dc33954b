using System;

namespace ProConOS_eCLR {
  /// <summary>
  /// Cyclic program for the filling line. Its state lives in ResGlobalVars and in the timer and
  /// trigger blocks below, which keep their values between scans.
  /// </summary>
  [System.Iec61131Lib.PROGRAM]
  public class FillingLineProgram {
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TOF OutfeedOffDelay;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.R_TRIG R_TRIG_3;
  public System.Boolean OFO_1_TOF_COIL;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.R_TRIG R_TRIG_2;
  public System.Boolean CAP_FEEDING;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TOF TIME_CAP_FEEDING;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TOF EvacDrain_TOF;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TOF SpareOffDelayOne;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TOF SpareOffDelayTwo;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.R_TRIG R_TRIG_1;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TON bCycleDoneTON;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TOF bCycleDoneTOF;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.R_TRIG bCycleDoneRTRIG;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TON TIME_CAP_FWD;
  [System.Iec61131Lib.FUNCTION_BLOCK]
  public System.Iec61131Lib.TON TIME_CAP_BWD;
  public System.Boolean bCFGUseInfeedMotor;
  public ControlStateBlock ControlStateBlock;
  /// <summary>
  /// Scratch results rebuilt from scratch on every scan. Each one is assigned before it is read, so
  /// nothing carries over between scans.
  /// </summary>
  public System.Boolean __temp_1;
  public System.Boolean __temp_2;
  public System.Boolean __temp_3;
  public System.Boolean __temp_4;
  public System.Boolean __temp_5;
  public System.Boolean __temp_6;
  public System.Boolean __temp_7;
  public System.Boolean __temp_8;
  public System.Boolean __temp_9;
  public System.Boolean __temp_10;
  public System.Boolean __temp_11;
  public System.Boolean __temp_12;
  public System.Boolean __temp_13;
  public System.Boolean __temp_14;
  public System.Boolean __temp_15;
  public System.Boolean __temp_16;
  public System.Boolean __temp_17;
  public System.Boolean __temp_18;
  public System.Boolean __temp_19;
  public System.Boolean __temp_20;
  public System.Boolean __temp_21;
  public System.Boolean __temp_22;
  public System.Boolean __temp_23;
  public System.Boolean __temp_24;
  public System.Boolean __temp_25;

    /// <summary>
    /// Every function-block field must be initialised here before the first __Process, so a new
    /// timer or trigger needs a line added.
    /// </summary>
    public void __Init() {
      this.OutfeedOffDelay.__Init();
      this.R_TRIG_3.__Init();
      this.R_TRIG_2.__Init();
      this.TIME_CAP_FEEDING.__Init();
      this.EvacDrain_TOF.__Init();
      this.SpareOffDelayOne.__Init();
      this.SpareOffDelayTwo.__Init();
      this.R_TRIG_1.__Init();
      this.bCycleDoneTON.__Init();
      this.bCycleDoneTOF.__Init();
      this.bCycleDoneRTRIG.__Init();
      this.TIME_CAP_FWD.__Init();
      this.TIME_CAP_BWD.__Init();
    }

    public void __RInit() {
    }

    public void rctor() {
    }

    /// <summary>
    /// Runs once per scan, top to bottom. Several outputs read values written earlier in the same
    /// pass, so reordering the blocks changes behaviour.
    /// </summary>
    public unsafe void __Process() {
      // IF (DISK_STEG_STARTAT OR OF_1_MAN) AND NOT AUTO AND NOT DISK_STEG_9 OR (FYLL_STEG_1 OR FYLL_STEG_2) THEN
      if (ResGlobalVars.DISK_STEG_STARTAT | ResGlobalVars.OF_1_MAN) {
        __temp_1 = true;
      }
      else {
        __temp_1 = false;
      }
      if (!ResGlobalVars.AUTO & !ResGlobalVars.DISK_STEG_9) {
        __temp_2 = true;
      }
      else {
        __temp_2 = false;
      }
      if (__temp_1 & __temp_2) {
        __temp_3 = true;
      }
      else {
        __temp_3 = false;
      }
      if (ResGlobalVars.FYLL_STEG_1 | ResGlobalVars.FYLL_STEG_2) {
        __temp_4 = true;
      }
      else {
        __temp_4 = false;
      }
      // AND binds before OR, so FYLL_STEG_1 or FYLL_STEG_2 turn on OF_1 regardless of AUTO. The
      // NOT AUTO and NOT DISK_STEG_9 terms gate only the DISK_STEG_STARTAT / OF_1_MAN side.
      if (__temp_3 | __temp_4) {
        ResGlobalVars.OF_1 = true;
      }
      else {
        ResGlobalVars.OF_1 = false;
      }
      // IF ((OC_1_MAN AND NOT AUTO) OR KAP_STEG_2) THEN
      if ((ResGlobalVars.OC_1_MAN & !ResGlobalVars.AUTO) | ResGlobalVars.KAP_STEG_2) {
        ResGlobalVars.OC_1 = true;
      }
      else {
        ResGlobalVars.OC_1 = false;
      }
      // IF ((KAP_STEG_1 OR KAP_STEG_2 OR KAP_STEG_6) OR (HMI_CAP_DOWN_MAN AND NOT AUTO)) AND TRACK_TILT_HOME THEN
      if (ResGlobalVars.KAP_STEG_1 | ResGlobalVars.KAP_STEG_2 | ResGlobalVars.KAP_STEG_6) {
        __temp_5 = true;
      }
      else {
        __temp_5 = false;
      }
      if (ResGlobalVars.HMI_CAP_DOWN_MAN & !ResGlobalVars.AUTO) {
        __temp_6 = true;
      }
      else {
        __temp_6 = false;
      }
      // TRACK_TILT_HOME gates manual and automatic cap-down alike, and CAP_UP below the same way.
      if ((__temp_5 | __temp_6) & ResGlobalVars.TRACK_TILT_HOME) {
        ResGlobalVars.CAP_DOWN = true;
      }
      else {
        ResGlobalVars.CAP_DOWN = false;
      }
      // IF ((KAP_STEG_4 OR (HMI_CAP_UP_MAN AND NOT AUTO))) AND TRACK_TILT_HOME THEN
      if (ResGlobalVars.HMI_CAP_UP_MAN & !ResGlobalVars.AUTO) {
        __temp_7 = true;
      }
      else {
        __temp_7 = false;
      }
      if ((ResGlobalVars.KAP_STEG_4 | __temp_7) & ResGlobalVars.TRACK_TILT_HOME) {
        ResGlobalVars.CAP_UP = true;
      }
      else {
        ResGlobalVars.CAP_UP = false;
      }
      // IF ((ONP_1_MAN AND IF_1 AND NOT AUTO) OR INM_STEG_3 OR bBypassStep_2) THEN
      if (ResGlobalVars.ONP_1_MAN & ResGlobalVars.IF_1 & !ResGlobalVars.AUTO | ResGlobalVars.INM_STEG_3 | ResGlobalVars.bBypassStep_2) {
        ResGlobalVars.ONP_1 = true;
      }
      else {
        ResGlobalVars.ONP_1 = false;
      }
      // IF NOT IF_1 THEN
      if (!ResGlobalVars.IF_1) {
        ResGlobalVars.ONP_1_MAN = false;
      }
      // IF ((OCM_1_MAN AND NOT AUTO) OR INM_STEG_1) AND ((bCFGUseInfeedMotor )) THEN
      if ((ResGlobalVars.OCM_1_MAN & !ResGlobalVars.AUTO | ResGlobalVars.INM_STEG_1) & (this.bCFGUseInfeedMotor)) {
        ResGlobalVars.OCM_1 = true;
      }
      else {
        ResGlobalVars.OCM_1 = false;
      }
      // OGU := INM_STEG_3 OR INM_STEG_4 OR ONP_1 OR NOT INP_1;
      ResGlobalVars.OGU = ResGlobalVars.INM_STEG_3 | ResGlobalVars.INM_STEG_4 | ResGlobalVars.ONP_1 | !ResGlobalVars.INP_1;
      // OutfeedOffDelay(PT:=(* deklareras i timer-block *)._R.TIMER_A_OFO);
      OutfeedOffDelay.PT = (*ResGlobalVars.__R).TIMER_A_OFO;
      this.OutfeedOffDelay.__Process();
      // R_TRIG_3(CLK := FYLL_STEG_7 AND IF_2);
      R_TRIG_3.CLK = ResGlobalVars.FYLL_STEG_7 & ResGlobalVars.IF_2;
      this.R_TRIG_3.__Process();
      // OFO_1_TOF_COIL := R_TRIG_3.Q;
      OFO_1_TOF_COIL = R_TRIG_3.Q;
      // IF (OCO_1_MAN AND NOT AUTO) OR (NOT SUMMALARM AND ((OFO_1_TOF_COIL AND NOLL) OR bCO2Valve)) THEN
      if (ResGlobalVars.OCO_1_MAN & !ResGlobalVars.AUTO) {
        __temp_8 = true;
      }
      else {
        __temp_8 = false;
      }
      if (OFO_1_TOF_COIL & ResGlobalVars.NOLL) {
        __temp_9 = true;
      }
      else {
        __temp_9 = false;
      }
      if (ResGlobalVars.bCO2Valve | __temp_9) {
        __temp_10 = true;
      }
      else {
        __temp_10 = false;
      }
      if (!ResGlobalVars.SUMMALARM & __temp_10) {
        __temp_11 = true;
      }
      else {
        __temp_11 = false;
      }
      if (__temp_8 | __temp_11) {
        ResGlobalVars.OCO_1 = true;
      }
      else {
        ResGlobalVars.OCO_1 = false;
      }
      // IF ((OBE_ALL_MAN OR DISK_STEG_2 OR DISK_STEG_8 OR OBE_1_MAN) AND NOT AUTO) OR (NOT BOTTLE1_FULL AND bOKtoFill AND (NOT SUMMALARM))    THEN
      if ((ResGlobalVars.OBE_ALL_MAN | ResGlobalVars.DISK_STEG_2 | ResGlobalVars.DISK_STEG_8 | ResGlobalVars.OBE_1_MAN) & !ResGlobalVars.AUTO) {
        __temp_12 = true;
      }
      else {
        __temp_12 = false;
      }
      // BOTTLE1_FULL or SUMMALARM closes the automatic fill path, but the manual path above still
      // opens the valve.
      if (!ResGlobalVars.BOTTLE1_FULL & ResGlobalVars.bOKtoFill & !ResGlobalVars.SUMMALARM)    {
        __temp_13 = true;
      }
      else {
        __temp_13 = false;
      }
      if (__temp_12 | __temp_13) {
        ResGlobalVars.OBE_1 = true;
      }
      else {
        ResGlobalVars.OBE_1 = false;
      }
      // IF ((OBE_ALL_MAN OR DISK_STEG_3 OR DISK_STEG_8 OR OBE_2_MAN) AND NOT AUTO) OR (NOT BOTTLE2_FULL AND bOKtoFill AND NOT SUMMALARM)    THEN
      if ((ResGlobalVars.OBE_ALL_MAN | ResGlobalVars.DISK_STEG_3 | ResGlobalVars.DISK_STEG_8 | ResGlobalVars.OBE_2_MAN) & !ResGlobalVars.AUTO) {
        __temp_14 = true;
      }
      else {
        __temp_14 = false;
      }
      if (!ResGlobalVars.BOTTLE2_FULL & ResGlobalVars.bOKtoFill & !ResGlobalVars.SUMMALARM)    {
        __temp_15 = true;
      }
      else {
        __temp_15 = false;
      }
      if (__temp_14 | __temp_15) {
        ResGlobalVars.OBE_2 = true;
      }
      else {
        ResGlobalVars.OBE_2 = false;
      }
      // IF ((OBE_ALL_MAN OR DISK_STEG_4 OR DISK_STEG_8 OR OBE_3_MAN) AND NOT AUTO) OR (NOT BOTTLE3_FULL AND bOKtoFill AND  NOT SUMMALARM)    THEN
      if ((ResGlobalVars.OBE_ALL_MAN | ResGlobalVars.DISK_STEG_4 | ResGlobalVars.DISK_STEG_8 | ResGlobalVars.OBE_3_MAN) & !ResGlobalVars.AUTO) {
        __temp_16 = true;
      }
      else {
        __temp_16 = false;
      }
      if (!ResGlobalVars.BOTTLE3_FULL & ResGlobalVars.bOKtoFill & !ResGlobalVars.SUMMALARM)    {
        __temp_17 = true;
      }
      else {
        __temp_17 = false;
      }
      if (__temp_16 | __temp_17) {
        ResGlobalVars.OBE_3 = true;
      }
      else {
        ResGlobalVars.OBE_3 = false;
      }
      // IF ((OBE_ALL_MAN OR DISK_STEG_5 OR DISK_STEG_8 OR OBE_4_MAN) AND NOT AUTO) OR (NOT BOTTLE4_FULL AND bOKtoFill AND   NOT SUMMALARM)  THEN
      if ((ResGlobalVars.OBE_ALL_MAN | ResGlobalVars.DISK_STEG_5 | ResGlobalVars.DISK_STEG_8 | ResGlobalVars.OBE_4_MAN) & !ResGlobalVars.AUTO) {
        __temp_18 = true;
      }
      else {
        __temp_18 = false;
      }
      if (!ResGlobalVars.BOTTLE4_FULL & ResGlobalVars.bOKtoFill & !ResGlobalVars.SUMMALARM)    {
        __temp_19 = true;
      }
      else {
        __temp_19 = false;
      }
      if (__temp_18 | __temp_19) {
        ResGlobalVars.OBE_4 = true;
      }
      else {
        ResGlobalVars.OBE_4 = false;
      }
      // IF ((OBE_ALL_MAN OR DISK_STEG_6 OR DISK_STEG_8 OR OBE_5_MAN) AND NOT AUTO) OR  (NOT BOTTLE5_FULL AND bOKtoFill AND  NOT SUMMALARM)    THEN
      if ((ResGlobalVars.OBE_ALL_MAN | ResGlobalVars.DISK_STEG_6 | ResGlobalVars.DISK_STEG_8 | ResGlobalVars.OBE_5_MAN) & !ResGlobalVars.AUTO) {
        __temp_20 = true;
      }
      else {
        __temp_20 = false;
      }
      if (!ResGlobalVars.BOTTLE5_FULL & ResGlobalVars.bOKtoFill & !ResGlobalVars.SUMMALARM)    {
        __temp_21 = true;
      }
      else {
        __temp_21 = false;
      }
      if (__temp_20 | __temp_21) {
        ResGlobalVars.OBE_5 = true;
      }
      else {
        ResGlobalVars.OBE_5 = false;
      }
      // IF ((OBE_ALL_MAN OR DISK_STEG_7 OR DISK_STEG_8 OR OBE_6_MAN) AND NOT AUTO) OR  (NOT BOTTLE6_FULL AND bOKtoFill AND  NOT SUMMALARM)    THEN
      if ((ResGlobalVars.OBE_ALL_MAN | ResGlobalVars.DISK_STEG_7 | ResGlobalVars.DISK_STEG_8 | ResGlobalVars.OBE_6_MAN) & !ResGlobalVars.AUTO) {
        __temp_22 = true;
      }
      else {
        __temp_22 = false;
      }
      if (!ResGlobalVars.BOTTLE6_FULL & ResGlobalVars.bOKtoFill & !ResGlobalVars.SUMMALARM)    {
        __temp_23 = true;
      }
      else {
        __temp_23 = false;
      }
      if (__temp_22 | __temp_23) {
        ResGlobalVars.OBE_6 = true;
      }
      else {
        ResGlobalVars.OBE_6 = false;
      }
      // IF ((OCS_1_MAN AND NOT AUTO) OR START_AUTO) AND NOT KAP_MOT_BWD THEN
      if ((ResGlobalVars.OCS_1_MAN & !ResGlobalVars.AUTO | ResGlobalVars.START_AUTO) & !ResGlobalVars.KAP_MOT_BWD) {
        // This sets KAP_MOT_FWD but never clears it, so it stays latched after START_AUTO or the
        // manual request drops. Only the TIME_CAP_FWD expiry below clears it. While KAP_MOT_BWD is
        // true, the latch cannot be set again.
        ResGlobalVars.KAP_MOT_FWD = true;
      }
      // TIME_CAP_FWD(IN :=  KAP_MOT_FWD,PT := tCAPForwardTime);
      TIME_CAP_FWD.IN = ResGlobalVars.KAP_MOT_FWD;
      TIME_CAP_FWD.PT = ResGlobalVars.tCAPForwardTime;
      this.TIME_CAP_FWD.__Process();
      // IF TIME_CAP_FWD.Q THEN 
      // KAP_MOT_FWD := FALSE;
      // KAP_MOT_BWD := TRUE;
      __temp_24 = TIME_CAP_FWD.Q;
      if (__temp_24) {
        ResGlobalVars.KAP_MOT_FWD = false;
      }
      if (__temp_24) {
        ResGlobalVars.KAP_MOT_BWD = true;
      }
      // TIME_CAP_BWD(IN :=  KAP_MOT_BWD ,PT := tCAPBackwardTime);
      TIME_CAP_BWD.IN = ResGlobalVars.KAP_MOT_BWD;
      TIME_CAP_BWD.PT = ResGlobalVars.tCAPBackwardTime;
      this.TIME_CAP_BWD.__Process();
      // IF TIME_CAP_BWD.Q THEN
      // KAP_MOT_BWD := FALSE;
      if (TIME_CAP_BWD.Q) {
        ResGlobalVars.KAP_MOT_BWD = false;
      }
      // OCS_1 := KAP_MOT_FWD AND NOT OCS_2; // cap track forward motor
      ResGlobalVars.OCS_1 = ResGlobalVars.KAP_MOT_FWD & !ResGlobalVars.OCS_2;
      // OCS_2 := KAP_MOT_BWD AND NOT OCS_1; // cap track backward motor
      ResGlobalVars.OCS_2 = ResGlobalVars.KAP_MOT_BWD & !ResGlobalVars.OCS_1;
      // OP_1 := (OP_1_MAN AND NOT AUTO) OR UTM_STEG_1 OR bOKtoEjectBottles; 
      ResGlobalVars.OP_1 = ResGlobalVars.OP_1_MAN & !ResGlobalVars.AUTO | ResGlobalVars.UTM_STEG_1 | ResGlobalVars.bOKtoEjectBottles;
      // COUNTER_PRESSURE := DISK_STEG_STARTAT OR EvacDrainTOF OR bPreDrainOK OR OCS_1_MAN OR COUNTER_PRESSURE_MAN;
      ResGlobalVars.COUNTER_PRESSURE = ResGlobalVars.DISK_STEG_STARTAT | ResGlobalVars.EvacDrainTOF | ResGlobalVars.bPreDrainOK | ResGlobalVars.OCS_1_MAN | ResGlobalVars.COUNTER_PRESSURE_MAN;
      // bCycleDoneRTRIG( CLK := bCycleIsDone );
      bCycleDoneRTRIG.CLK = ResGlobalVars.bCycleIsDone;
      this.bCycleDoneRTRIG.__Process();
      // bCycleDoneTOF(IN := bCycleDoneRTRIG.Q,PT := _R.tDrainTime );
      bCycleDoneTOF.IN = bCycleDoneRTRIG.Q;
      bCycleDoneTOF.PT = (*ResGlobalVars.__R).tDrainTime;
      this.bCycleDoneTOF.__Process();
      // EvacDrainTOF:= bCycleDoneTOF.Q;
      ResGlobalVars.EvacDrainTOF = bCycleDoneTOF.Q;
      // bCycleDoneTON(IN := bCycleIsDone,PT := T#5s );
      bCycleDoneTON.IN = ResGlobalVars.bCycleIsDone;
      // TIME values are in milliseconds here, so T#5s becomes 5000.
      bCycleDoneTON.PT = 5000;
      this.bCycleDoneTON.__Process();
      // EvacDrain := bCycleDoneTON.Q;
      ResGlobalVars.EvacDrain = bCycleDoneTON.Q;
      // OCF := (KAP_STEG_5 OR CAP_FEED_MAN) AND IC_1;
      ResGlobalVars.OCF = (ResGlobalVars.KAP_STEG_5 | ResGlobalVars.CAP_FEED_MAN) & ResGlobalVars.IC_1;
      // IF AUTO THEN 
      __temp_25 = ResGlobalVars.AUTO;
      // The manual flags are cleared only after all outputs are evaluated. Outputs that gate on
      // NOT AUTO already ignore them in this scan.
      if (__temp_25) {
        ResGlobalVars.OP_1_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.CO2_EXHAUST_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OBE_1_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OBE_2_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OBE_3_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OBE_4_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OBE_5_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OBE_6_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OBE_ALL_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OC_1_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OCM_1_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OCO_1_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OCS_1_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OF_1_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.OL_1_MAN = false;
      }
      if (__temp_25) {
        ResGlobalVars.ONP_1_MAN = false;
      }
    }
  }
}
