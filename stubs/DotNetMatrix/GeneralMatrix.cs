// Stand-in for the DotNetMatrix library, which no registry here serves. Written from its callers
// in NNInitializer: only the members they use, with the work handed on to MathNet.Numerics.
using MathNet.Numerics.LinearAlgebra;

namespace DotNetMatrix
{
    public class GeneralMatrix
    {
        private Matrix<double> M;

        public GeneralMatrix(double[][] rows)
        {
            M = Matrix<double>.Build.DenseOfRowArrays(rows);
        }

        private GeneralMatrix(Matrix<double> matrix)
        {
            M = matrix;
        }

        public GeneralMatrix Transpose()
        {
            return new GeneralMatrix(M.Transpose());
        }

        /// <summary>
        /// Returns X with this·X = B: the exact solution for a square matrix, least squares
        /// otherwise.
        /// </summary>
        public GeneralMatrix Solve(GeneralMatrix B)
        {
            return new GeneralMatrix(M.Solve(B.M));
        }

        public double GetElement(int i, int j)
        {
            return M[i, j];
        }
    }
}
