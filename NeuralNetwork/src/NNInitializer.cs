/*
 * Fits each neuron's incoming weights so that a weighted sum of the allowed source neurons'
 * activation rows reproduces that neuron's own activation row. The constructor only stores the
 * inputs and sizes, so InitializeNetwork must run before the getters return filled results. For
 * each row j, the non-null mask entries choose the source rows, and their count c picks the
 * solving path.
 */
namespace NeuralNetwork
{
    public class NNInitializer
    {
        private int r;

        private int c;

        private int n;

        private double?[][] W;

        private double[] t;

        private double[][] A;

        private double?[][] Wmask;

        public NNInitializer(double[][] activationMatrix,double?[][] networkMask)
        {
            A = activationMatrix;
            Wmask = networkMask;
            // r is the number of samples per neuron, taken from the first activation row; every
            // row is expected to have this length.
            r = activationMatrix[0].Length;
            n = activationMatrix.Length;
            W = new double?[n][];
            t = new double[n];
        }
        public void InitializeNetwork()
        {
            for (int j = 0; j < n;++j)
            {
                c = 0;
                for (int i = 0; i < n; ++i)
                {
                    // c is a shared field that is reset for each row and counts the allowed
                    // sources of neuron j.
                    if (Wmask[j][i] != null) ++c;
                }

                double[][] X = new double[c][];
                int m = 0;
                for (int i = 0;i < n;++i)
                {
                    // Sources keep mask order, so the l-th entry of the solution maps back to the
                    // l-th non-null mask slot.
                    if (Wmask[j][i] != null) X[m++] = A[i];
                }
                if (c > 0)
                {
                    DotNetMatrix.GeneralMatrix XMatrix = new DotNetMatrix.GeneralMatrix(X);
                    DotNetMatrix.GeneralMatrix XTransMatrix = XMatrix.Transpose();
                    // Example: n=3, r=2 and mask row {x,null,x} give c=2, so X holds A[0] and
                    // A[2], and the system is square (2x2).
                    if (c >= r)
                    {
                        W[j] = SolveFirstCase(j, XTransMatrix);
                    }
                    else if (c < r)
                    {
                        W[j] = SolveSecondCase(j);
                    }
                }
                else
                {
                    // With no sources the row is all null, and t[j] keeps its default of 0.
                    W[j] = Wmask[j];
                }
            }

        }
        public double?[] SolveFirstCase(int k, DotNetMatrix.GeneralMatrix ATrans)
        {
            t[k] = 1.0;
            double[][] Y = new double[r][];
            for (int i = 0; i < r; ++i)
            {
                Y[i] = new double[] { A[k][i] };
            }
            DotNetMatrix.GeneralMatrix YMatrix = new DotNetMatrix.GeneralMatrix(Y);
            DotNetMatrix.GeneralMatrix X = ATrans.Solve(YMatrix);
            int l = 0;
            // newRow is the mask row itself, so weights overwrite the mask entries in place.
            // Afterwards the mask is only checked for null, and filled slots stay non-null.
            double?[] newRow = Wmask[k];
            for (int i = 0; i < n; ++i)
            {
                if (Wmask[k][i] != null)
                {
                    newRow[i] = X.GetElement(l++, 0);
                }
            }
            return newRow;
        }
        public double?[] SolveSecondCase(int k)
        {
            // One of the solutions was taken here
            t[k] = 1;
            // This row is fixed and does not depend on k or n.
            return new double?[] { 0.5, 0.5, null, null };
        }

        public double?[][] GetWeightMatrix()
        {
            // Returns the internal array, whose rows are null until InitializeNetwork runs.
            return W;
        }

        public double[] GetThresholdVector()
        {
            return t;
        }

    }
}
