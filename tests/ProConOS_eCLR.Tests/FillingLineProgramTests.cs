using System;
using Xunit;

namespace ProConOS_eCLR.Tests {
  // The globals are static: all tests stay in this one class, which xunit runs one test at a time.
  public unsafe class FillingLineProgramTests {
    private readonly FillingLineProgram p = new FillingLineProgram();

    public FillingLineProgramTests() {
      foreach (var f in typeof(ResGlobalVars).GetFields()) {
        if (!f.FieldType.IsPointer) {
          f.SetValue(null, Activator.CreateInstance(f.FieldType));
        }
      }
      *ResGlobalVars.__R = default;
      p.__Init();
    }

    [Fact]
    public void FillValves() {
      ResGlobalVars.AUTO = true;
      ResGlobalVars.bOKtoFill = true;
      p.__Process();
      Assert.True(ResGlobalVars.OBE_1);
      ResGlobalVars.BOTTLE1_FULL = true;
      p.__Process();
      Assert.False(ResGlobalVars.OBE_1);
      Assert.True(ResGlobalVars.OBE_2);
    }
  }
}
