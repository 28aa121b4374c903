/*
 * A snapshot of four vectors for undo, with a rule for pushing it onto a stack only when it
 * differs from the top entry. IsSame compares all four vectors exactly. Insert needs a non-empty
 * stack, because Stack.Peek throws InvalidOperationException when the stack is empty.
 */
using System.Collections.Generic;
using System.Windows;

namespace ProLEED.Model
{
    internal class UndoVectorModel
    {
        public Vector A1sUndo { get; private set; }
        public Vector A2sUndo { get; private set; }
        public Vector A1Undo { get; private set; }
        public Vector A2Undo { get; private set; }

        public UndoVectorModel(Vector A1s, Vector A2s, Vector A1, Vector A2)
        {
            A1sUndo = A1s;
            A2sUndo = A2s;
            A1Undo = A1;
            A2Undo = A2;
        }

        public bool IsSame(UndoVectorModel undoModel)
            => Equals(A1sUndo, undoModel.A1sUndo) &&
               Equals(A2sUndo, undoModel.A2sUndo) &&
               Equals(A1Undo, undoModel.A1Undo) &&
               Equals(A2Undo, undoModel.A2Undo);

        /// <summary>
        /// Uses only its arguments, not this instance. It returns the stack size after the call,
        /// which is unchanged when the snapshot matches the top entry.
        /// </summary>
        public int Insert(Stack<UndoVectorModel> stack, UndoVectorModel undoModel)
        {
            if (!stack.Peek().IsSame(undoModel))
            {
                stack.Push(undoModel);
            }

            return stack.Count;
        }
    }
}
