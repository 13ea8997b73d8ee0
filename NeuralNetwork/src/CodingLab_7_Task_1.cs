namespace NeuralNetwork
{
    /// <summary>
    /// Units 0..i-1 are inputs and the last o units are outputs. W[j][k] is the weight from unit k
    /// into unit j, and null means there is no connection.
    /// </summary>
    public class NNetwork
    {
        private int n;

        private int i;

        private int o;

        private double?[][] W;

        private double[] t;

        private bool[] a;

        public NNetwork(double?[][] weightMatrix, double[] thresholdVector, int inputVectorLength, int outputVectorLength)
        {
            n = weightMatrix.Length;
            i = inputVectorLength;
            o = outputVectorLength;
            W = weightMatrix;
            t = thresholdVector;
            a = new bool[n];           
            Reset();
        }

        /// <summary>
        /// Activations are only ever set true here, so a unit stays on across calls until Reset
        /// clears it.
        /// </summary>
        public bool[] Run(bool[] inputVector)
        {
            bool[] outputVector = new bool[o];

            for (int index = 0; index < i; ++index)
            {
                a[index] = inputVector[index];
            }

            // Units are updated in ascending order, so a unit sees the activations that
            // lower-numbered units set earlier in the same pass.
            for (int index = i; index < n; ++index)
            {
                if (DotProduct(index) >= t[index]) a[index] = true;
            }

            for (int index = n - o; index < n; ++index)
            {
                // This maps the last o units to positions 0..o-1. For example, with n=4 and o=1,
                // unit 3 goes to position 0.
                outputVector[index + o - n] = a[index];
            }

            return outputVector;
        }

        public void Learn(bool[] outputVector, double learningRate)
        {
            // The desired outputs replace the output activations before any weights are adjusted.
            for (int index = n - o; index < n; ++index)
            {
                a[index] = outputVector[index + o - n];
            }

            for (int index = n - 1; index >= i; --index)
            {
                for (int j = 0; j < n; ++j)
                {
                    if (a[j] && W[index][j] != null)
                    {
                        // DotProduct is recomputed after each change, so later weights in the same
                        // row see the sum already moved by earlier ones. When the unit should fire,
                        // weights move the sum toward its threshold. When it should not, they move
                        // down: by the sum's distance below the threshold, or by the whole sum once
                        // it reaches the threshold.
                        if (a[index]) W[index][j] += learningRate * (t[index] - DotProduct(index));
                        else W[index][j] -= learningRate * (DotProduct(index) < t[index] ? t[index] - DotProduct(index) : DotProduct(index));
                    }
                }
            }
        }

        /// <summary>
        /// The constructor calls this so that every unit starts off.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < n; ++i)
            {
                a[i] = false;
            }
        }

        private double DotProduct(int j)
        {
            double result = 0;

            for (int i = 0; i < n; ++i)
            {
                if (a[i] && W[j][i] != null)
                {
                    result += (double)W[j][i];
                }
            }

            return result;
        }

        public double?[][] GetWeightMatrix()
        {
            return W;
        }

        public double[] GetThresholdVector()
        {
            return t;
        }

    }
    /// <summary>
    /// A[u][e] is the activation of unit u in example e, and Wmask marks the allowed connections
    /// with non-null entries.
    /// </summary>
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
            r = activationMatrix[0].Length;
            n = activationMatrix.Length;
            W = new double?[n][];
            t = new double[n];
        }
        public void InitializeNetwork()
        {
            for (int j = 0; j < n;++j)
            {
                #region
                // c counts the incoming connections of unit j and sets the column count of the
                // system.
                c = 0;
                for (int i = 0; i < n; ++i)
                {
                    if (Wmask[j][i] != null) ++c;
                }
                #endregion

                #region
                double[][] X = new double[c][];
                int m = 0;
                for (int i = 0;i < n;++i)
                {
                    // X gathers the example rows of unit j's sources, in mask order, so solution
                    // element l lines up with the l-th non-null mask entry.
                    if (Wmask[j][i] != null) X[m++] = A[i];
                }
                #endregion              
                #region
                if (c > 0)
                {
                    DotNetMatrix.GeneralMatrix XMatrix = new DotNetMatrix.GeneralMatrix(X);
                    DotNetMatrix.GeneralMatrix XTransMatrix = XMatrix.Transpose();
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
                    // Here c is 0, so the row holds only nulls and W[j] shares the mask's array.
                    W[j] = Wmask[j];
                }
                #endregion
            }

        }
        public double?[] SolveFirstCase(int k, DotNetMatrix.GeneralMatrix ATrans)
        {
            // Every solved unit gets threshold 1.0.
            t[k] = 1.0;
            #region
            double[][] Y = new double[r][];
            for (int i = 0; i < r; ++i)
            {
                double[] row = { A[k][i] };
                Y[i] = row;
            }
            #endregion
            #region
            DotNetMatrix.GeneralMatrix YMatrix = new DotNetMatrix.GeneralMatrix(Y);
            #endregion
            #region
            // The system solved is X^T·w = A[k], so that the weighted sums reproduce unit k's
            // activations in each example.
            DotNetMatrix.GeneralMatrix X = ATrans.Solve(YMatrix);
            #endregion  
            #region
            int l = 0;
            // newRow is the same array as Wmask[k], so filling it also overwrites the mask
            // entries.
            double?[] newRow = Wmask[k];
            for (int i = 0; i < n; ++i)
            {
                if (Wmask[k][i] != null)
                {
                    newRow[i] = X.GetElement(l++, 0);
                }
            }
            #endregion                
            return newRow;
        }
        public double?[] SolveSecondCase(int k)
        {
            // One of the solutions was taken here
            t[k] = 1;
            double?[] newRow = { 0.5, 0.5, null, null };
            return newRow;
        }

        public double?[][] GetWeightMatrix()
        {
            return W;
        }

        public double[] GetThresholdVector()
        {
            return t;
        }

    }
}
