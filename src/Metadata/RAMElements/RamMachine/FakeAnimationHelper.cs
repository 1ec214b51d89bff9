namespace RamMachine.Metadata.RAMElements.RamMachine {
    /// <summary>
    /// IAnimation that does nothing, for running the machine without any visible UI; it always
    /// reports that no animation is running.
    /// </summary>
    public class FakeAnimationHelper : IAnimation {

        #region IAnimation Members

        public void EnsureProgramLineIsVisible(int programLineIndex) {
            /// Nothing to do
        }

        public void EnsureCurrentInputTapeFieldIsVisible() {
            /// Nothing to do
        }

        public void EnsureCurrentOutputTapeFieldIsVisible() {
            /// Nothing to do
        }

        public void SetAnimationManager(Instruction.RAMInstructionBase instruction) {
            /// Nothing to do
        }

        public bool IsAnimationRunning {
            get { return false; }
        }

        public void UpdateControlsAfterCopyInstruction() {
            /// Nothing to do
        }

        public void SetCopyInstructionManager() {
            /// Nothing to do
        }

        #endregion

    }
}
