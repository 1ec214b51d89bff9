namespace RamMachine.Metadata.RAMElements.Instruction
{
    using global::RamMachine.Metadata.RAMElements.Command;
    using global::RamMachine.Metadata.RAMElements.RamMachine;

    /// <summary>
    /// Division instruction running on RAM machine.
    /// </summary>
    public class Divide : RAMInstructionNumberArgumentBase
    {
        /// <summary>
        /// Prepares an instruction which uses numeric argument.
        /// </summary>
        /// <param name="label">An optional label of this instruction.</param>
        /// <param name="command">Name of a command to be executed.</param>
        /// <param name="rawArgument">A raw version of a string holding an argument for executed command.</param>
        public Divide(string label, RAMValidCommand command, string rawArgument)
            : base(label, command, rawArgument)
        {
        }

        /// <summary>
        /// Prepares a list of delegates, which will realise instruction on RAM machine.
        /// </summary>
        protected override void PrepareInstructionSteps()
        {
            // Only the three argument contexts add a division step; None adds none, so the
            // instruction then only updates the logarithmic cost.
            switch (ArgumentValueContext)
            {
                case ArgumentValueContext.StaticNumber:
                    AddInstructionStep(DivideSimple);
                    break;
                case ArgumentValueContext.MemoryAddress:
                    AddInstructionStep(DivideFromCell);
                    break;
                case ArgumentValueContext.PointerToMemoryAddress:
                    AddInstructionStep(DivideViaPointer);
                    break;
            }
            // Added after the switch so the logarithmic cost is charged once, whatever the
            // argument context, and after the division has run.
            AddUpdateTimeLogarithmicCostStepForArithmeticalOperation();
        }

        /// <summary>
        /// Divides an accumulator content by a given value.
        /// </summary>
        private void DivideSimple(IMachine machine, IAnimation animation)
        {
            // Checked before dividing so an invalid accumulator is reported first, even when the
            // argument is nonzero.
            machine.Memory.CheckAccumulatorForArithmeticalOperation();
            machine.Accumulator /= ArgumentValue;
        }

        /// <summary>
        /// Divides an accumulator content by a memory cell value.
        /// </summary>
        private void DivideFromCell(IMachine machine, IAnimation animation)
        {
            machine.Memory.CheckAccumulatorForArithmeticalOperation();
            // Direct addressing: with argument 3, the accumulator is divided by the value in cell
            // 3.
            machine.Accumulator /= machine.Memory[ArgumentValue];
        }

        /// <summary>
        /// Divides an accumulator content by the content of the content of a memory cell.
        /// </summary>
        private void DivideViaPointer(IMachine machine, IAnimation animation)
        {
            machine.Memory.CheckAccumulatorForArithmeticalOperation();
            // Indirect addressing: if cell 3 holds 7, the divisor is the value in cell 7.
            var memoryAddress = machine.Memory[ArgumentValue];
            machine.Accumulator /= machine.Memory[memoryAddress];
        }
    }
}
