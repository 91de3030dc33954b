/*
 * Tests drive the filling-line program one scan at a time through the static ResGlobalVars fields:
 * each test sets inputs, calls __Process once per scan, and then asserts outputs. The constructor
 * puts every global and the _R timer block back to defaults and then calls __Init, so no test sees
 * state left by another. Set, Get and Obe reach globals by name through reflection, which lets
 * EachTurnsOn and the fill-valve loops work over lists of names. Timed steps use Thread.Sleep
 * between scans because TON and TOF read Environment.TickCount64.
 */
using System;
using System.Threading;
using Xunit;

namespace ProConOS_eCLR.Tests {
  // The globals are static: all tests stay in this one class, which xunit runs one test at a time.
  public unsafe class FillingLineProgramTests {
    /// <summary>
    /// xunit builds a new instance for each test, so instance fields such as bCFGUseInfeedMotor
    /// start fresh in every test.
    /// </summary>
    private readonly FillingLineProgram p = new FillingLineProgram();

    public FillingLineProgramTests() {
      foreach (var f in typeof(ResGlobalVars).GetFields()) {
        // Pointer fields such as __R can't be boxed by SetValue, so they are skipped and the block
        // __R points at is zeroed on its own.
        if (!f.FieldType.IsPointer) {
          // Activator.CreateInstance on a value type gives its default, so every Boolean becomes
          // FALSE and every Int32 becomes 0.
          f.SetValue(null, Activator.CreateInstance(f.FieldType));
        }
      }
      *ResGlobalVars.__R = default;
      // __Init runs after the reset, so the first scan starts from those defaults.
      p.__Init();
    }

    private static void Set(String name, System.Boolean value) {
      // GetField returns null for an unknown name, so a misspelt name throws and fails the test
      // rather than passing silently.
      typeof(ResGlobalVars).GetField(name).SetValue(null, value);
    }

    private static System.Boolean Get(String name) {
      return (System.Boolean)typeof(ResGlobalVars).GetField(name).GetValue(null);
    }

    // Each input alone turns the output on for a cycle, and it is off again once the input is FALSE.
    private void EachTurnsOn(String output, String inputs) {
      // Each input takes two scans, on and then off; for "OC_1_MAN KAP_STEG_2" that is four scans.
      foreach (var input in inputs.Split(' ')) {
        Set(input, true);
        p.__Process();
        // The input name is the assert message, so a failure shows which input did not drive the
        // output.
        Assert.True(Get(output), input);
        Set(input, false);
        p.__Process();
        Assert.False(Get(output), input);
      }
    }

    // OBE_1..OBE_6 as "1" (open) or "0".
    private static String Obe() {
      var s = "";
      for (var n = 1; n <= 6; n++) {
        // If OBE_1 and OBE_2 are closed and the rest are open, the result is "001111".
        s += Get("OBE_" + n) ? "1" : "0";
      }
      return s;
    }

    [Fact]
    public void OutfeedValve() {
      EachTurnsOn("OF_1", "DISK_STEG_STARTAT OF_1_MAN FYLL_STEG_1 FYLL_STEG_2");
      ResGlobalVars.DISK_STEG_STARTAT = true;
      // DISK_STEG_9 keeps OF_1 off even while DISK_STEG_STARTAT is TRUE.
      ResGlobalVars.DISK_STEG_9 = true;
      p.__Process();
      Assert.False(ResGlobalVars.OF_1);
      ResGlobalVars.DISK_STEG_9 = false;
      ResGlobalVars.AUTO = true;
      p.__Process();
      Assert.False(ResGlobalVars.OF_1);
      // In AUTO, DISK_STEG_STARTAT alone leaves OF_1 off, but FYLL_STEG_2 turns it on.
      ResGlobalVars.FYLL_STEG_2 = true;
      p.__Process();
      Assert.True(ResGlobalVars.OF_1);
    }

    [Fact]
    public void Caps() {
      EachTurnsOn("OC_1", "OC_1_MAN KAP_STEG_2");
      ResGlobalVars.KAP_STEG_1 = true;
      ResGlobalVars.KAP_STEG_4 = true;
      ResGlobalVars.KAP_STEG_5 = true;
      // Without TRACK_TILT_HOME and IC_1, these steps leave CAP_DOWN, CAP_UP and OCF off.
      p.__Process();
      Assert.False(ResGlobalVars.CAP_DOWN);
      Assert.False(ResGlobalVars.CAP_UP);
      Assert.False(ResGlobalVars.OCF);
      ResGlobalVars.KAP_STEG_1 = false;
      ResGlobalVars.KAP_STEG_4 = false;
      ResGlobalVars.KAP_STEG_5 = false;
      ResGlobalVars.TRACK_TILT_HOME = true;
      ResGlobalVars.IC_1 = true;
      EachTurnsOn("CAP_DOWN", "KAP_STEG_1 KAP_STEG_2 KAP_STEG_6 HMI_CAP_DOWN_MAN");
      EachTurnsOn("CAP_UP", "KAP_STEG_4 HMI_CAP_UP_MAN");
      EachTurnsOn("OCF", "KAP_STEG_5 CAP_FEED_MAN");
      ResGlobalVars.AUTO = true;
      ResGlobalVars.OC_1_MAN = true;
      ResGlobalVars.HMI_CAP_DOWN_MAN = true;
      ResGlobalVars.HMI_CAP_UP_MAN = true;
      // In AUTO, the manual commands no longer drive OC_1, CAP_DOWN or CAP_UP.
      p.__Process();
      Assert.False(ResGlobalVars.OC_1);
      Assert.False(ResGlobalVars.CAP_DOWN);
      Assert.False(ResGlobalVars.CAP_UP);
    }

    [Fact]
    public void Infeed() {
      ResGlobalVars.IF_1 = true;
      ResGlobalVars.INP_1 = true;
      EachTurnsOn("ONP_1", "ONP_1_MAN INM_STEG_3 bBypassStep_2");
      EachTurnsOn("OGU", "INM_STEG_3 INM_STEG_4 bBypassStep_2");
      ResGlobalVars.INP_1 = false;
      ResGlobalVars.ONP_1_MAN = true;
      ResGlobalVars.IF_1 = false;
      ResGlobalVars.INM_STEG_1 = true;
      // With INP_1 and IF_1 FALSE, INM_STEG_1 turns on OGU, keeps ONP_1 off, clears ONP_1_MAN, and
      // leaves OCM_1 off while bCFGUseInfeedMotor is FALSE.
      p.__Process();
      Assert.True(ResGlobalVars.OGU);
      Assert.False(ResGlobalVars.ONP_1);
      Assert.False(ResGlobalVars.ONP_1_MAN);
      Assert.False(ResGlobalVars.OCM_1);
      ResGlobalVars.INM_STEG_1 = false;
      p.bCFGUseInfeedMotor = true;
      EachTurnsOn("OCM_1", "OCM_1_MAN INM_STEG_1");
      ResGlobalVars.AUTO = true;
      ResGlobalVars.IF_1 = true;
      ResGlobalVars.ONP_1_MAN = true;
      ResGlobalVars.OCM_1_MAN = true;
      p.__Process();
      Assert.False(ResGlobalVars.ONP_1);
      Assert.False(ResGlobalVars.OCM_1);
    }

    [Fact]
    public void CO2Valve() {
      ResGlobalVars.FYLL_STEG_7 = true;
      ResGlobalVars.IF_2 = true;
      p.__Process();
      Assert.False(ResGlobalVars.OCO_1);
      ResGlobalVars.IF_2 = false;
      ResGlobalVars.NOLL = true;
      p.__Process();
      ResGlobalVars.IF_2 = true;
      // IF_2 rises while NOLL is TRUE, so OCO_1 turns on for this scan only and is off on the next
      // scan.
      p.__Process();
      Assert.True(ResGlobalVars.OCO_1);
      p.__Process();
      Assert.False(ResGlobalVars.OCO_1);
      ResGlobalVars.IF_2 = false;
      p.__Process();
      ResGlobalVars.IF_2 = true;
      ResGlobalVars.SUMMALARM = true;
      ResGlobalVars.bCO2Valve = true;
      // A fresh rise of IF_2 during SUMMALARM leaves OCO_1 off; once the alarm clears, bCO2Valve
      // alone holds the valve open with no new edge.
      p.__Process();
      Assert.False(ResGlobalVars.OCO_1);
      ResGlobalVars.SUMMALARM = false;
      p.__Process();
      Assert.True(ResGlobalVars.OCO_1);
      ResGlobalVars.bCO2Valve = false;
      ResGlobalVars.SUMMALARM = true;
      ResGlobalVars.OCO_1_MAN = true;
      // OCO_1_MAN opens the valve even during SUMMALARM, but only outside AUTO.
      p.__Process();
      Assert.True(ResGlobalVars.OCO_1);
      ResGlobalVars.AUTO = true;
      p.__Process();
      Assert.False(ResGlobalVars.OCO_1);
    }

    [Fact]
    public void FillValves() {
      ResGlobalVars.AUTO = true;
      ResGlobalVars.bOKtoFill = true;
      p.__Process();
      Assert.Equal("111111", Obe());
      ResGlobalVars.SUMMALARM = true;
      p.__Process();
      Assert.Equal("000000", Obe());
      ResGlobalVars.SUMMALARM = false;
      for (var n = 1; n <= 6; n++) {
        Set("BOTTLE" + n + "_FULL", true);
        p.__Process();
        // Each full bottle closes its valve: at n = 3 the pattern is "000111".
        Assert.Equal(new String('0', n) + new String('1', 6 - n), Obe());
      }
      ResGlobalVars.AUTO = false;
      for (var n = 1; n <= 6; n++) {
        foreach (var input in new[] { "OBE_" + n + "_MAN", "DISK_STEG_" + (n + 1) }) {
          Set(input, true);
          p.__Process();
          // Outside AUTO, OBE_n_MAN or DISK_STEG_(n+1) opens valve n only, even though every
          // BOTTLEn_FULL is still TRUE; at n = 2, DISK_STEG_3 gives "010000".
          Assert.Equal(new String('0', n - 1) + "1" + new String('0', 6 - n), Obe());
          Set(input, false);
        }
      }
      ResGlobalVars.OBE_ALL_MAN = true;
      p.__Process();
      Assert.Equal("111111", Obe());
      ResGlobalVars.OBE_ALL_MAN = false;
      ResGlobalVars.DISK_STEG_8 = true;
      p.__Process();
      Assert.Equal("111111", Obe());
      ResGlobalVars.AUTO = true;
      p.__Process();
      // With AUTO back on, DISK_STEG_8 is still set and every bottle is full, and the test expects
      // all six valves closed.
      Assert.Equal("000000", Obe());
    }

    [Fact]
    public void CapTrackMotor() {
      ResGlobalVars.tCAPForwardTime = 100;
      ResGlobalVars.tCAPBackwardTime = 100;
      ResGlobalVars.START_AUTO = true;
      p.__Process();
      Assert.True(ResGlobalVars.KAP_MOT_FWD);
      Assert.True(ResGlobalVars.OCS_1);
      Assert.False(ResGlobalVars.KAP_MOT_BWD);
      // 300 ms is well past the 100 ms forward time, so a single scan moves the motor from forward
      // to backward, and after another 300 ms both directions are off.
      Thread.Sleep(300);
      p.__Process();
      Assert.False(ResGlobalVars.KAP_MOT_FWD);
      Assert.False(ResGlobalVars.OCS_1);
      Assert.True(ResGlobalVars.KAP_MOT_BWD);
      Assert.True(ResGlobalVars.OCS_2);
      Thread.Sleep(300);
      p.__Process();
      Assert.False(ResGlobalVars.KAP_MOT_FWD);
      Assert.False(ResGlobalVars.KAP_MOT_BWD);
      Assert.False(ResGlobalVars.OCS_1);
      Assert.False(ResGlobalVars.OCS_2);
    }

    [Fact]
    public void EjectPusher() {
      EachTurnsOn("OP_1", "OP_1_MAN UTM_STEG_1 bOKtoEjectBottles");
      ResGlobalVars.AUTO = true;
      ResGlobalVars.OP_1_MAN = true;
      p.__Process();
      Assert.False(ResGlobalVars.OP_1);
    }

    [Fact]
    public void CounterPressureAndDrain() {
      EachTurnsOn("COUNTER_PRESSURE", "DISK_STEG_STARTAT bPreDrainOK OCS_1_MAN COUNTER_PRESSURE_MAN");
      (*ResGlobalVars.__R).tDrainTime = 200;
      // tDrainTime is 200 ms. In the first scan after bCycleIsDone, EvacDrainTOF is TRUE and
      // EvacDrain is still FALSE.
      ResGlobalVars.bCycleIsDone = true;
      p.__Process();
      Assert.True(ResGlobalVars.EvacDrainTOF);
      Assert.False(ResGlobalVars.EvacDrain);
      p.__Process();
      Assert.True(ResGlobalVars.EvacDrainTOF);
      Assert.True(ResGlobalVars.COUNTER_PRESSURE);
      // After 600 ms, well past the 200 ms drain time, and two more scans, EvacDrainTOF and
      // COUNTER_PRESSURE are off.
      Thread.Sleep(600);
      p.__Process();
      p.__Process();
      Assert.False(ResGlobalVars.EvacDrainTOF);
      Assert.False(ResGlobalVars.COUNTER_PRESSURE);
      Assert.False(ResGlobalVars.EvacDrain);
      Thread.Sleep(5000);
      p.__Process();
      // After another 5 s, EvacDrain turns on, and it drops in the first scan after bCycleIsDone
      // falls.
      Assert.True(ResGlobalVars.EvacDrain);
      ResGlobalVars.bCycleIsDone = false;
      p.__Process();
      Assert.False(ResGlobalVars.EvacDrain);
    }

    [Fact]
    public void AutoClearsManualCommands() {
      var manual = "OP_1_MAN CO2_EXHAUST_MAN OBE_1_MAN OBE_2_MAN OBE_3_MAN OBE_4_MAN OBE_5_MAN OBE_6_MAN OBE_ALL_MAN OC_1_MAN OCM_1_MAN OCO_1_MAN OCS_1_MAN OF_1_MAN OL_1_MAN ONP_1_MAN".Split(' ');
      ResGlobalVars.IF_1 = true;
      foreach (var name in manual) {
        Set(name, true);
      }
      p.__Process();
      foreach (var name in manual) {
        // Without AUTO, every manual flag survives a scan; with AUTO, each one is cleared within a
        // single scan.
        Assert.True(Get(name), name);
      }
      ResGlobalVars.AUTO = true;
      p.__Process();
      foreach (var name in manual) {
        Assert.False(Get(name), name);
      }
    }
  }
}
