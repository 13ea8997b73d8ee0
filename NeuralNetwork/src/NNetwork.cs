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
}
