namespace ProConOS_eCLR {
  // The type of FillingLineProgram.ControlStateBlock, which the program never reads.
  public struct ControlStateBlock {
  }
}
