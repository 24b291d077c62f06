/*
 * Unit tests for the Matrix44 and Vector3 types: each test builds a matrix or vector through one
 * API, such as position plus ABC angles, a per-axis rotation or an axis and angle, and checks it
 * against another API or against numbers worked out by hand. Near and NearMatrix compare component
 * by component after rounding to three decimals, so float rounding in the trigonometry does not
 * fail a test. ToABC wraps the ref-parameter MatrixToABC so that its angles can be compared as a
 * Vector3.
 */
using System;
using DataTypes;
using Xunit;

namespace PluginMatroxCamera.Tests
{
    public class DataTypesTests
    {
        const int Digits = 3;

        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.x, actual.x, Digits);
            Assert.Equal(expected.y, actual.y, Digits);
            Assert.Equal(expected.z, actual.z, Digits);
        }

        static void NearMatrix(Matrix44 expected, Matrix44 actual)
        {
            for (int i = 0; i < 16; i++)
                Assert.Equal(expected[i], actual[i], Digits);
        }

        static Vector3 ToABC(Matrix44 m)
        {
            float a = 0, b = 0, c = 0;
            m.MatrixToABC(ref a, ref b, ref c);
            return new Vector3(a, b, c);
        }

        [Fact]
        public void PoseFromPositionAndABC_TransformsInvertsAndTurnsBack()
        {
            Matrix44 pose = new Matrix44(new Vector3(100f, 200f, 300f), new Vector3(30f, 20f, 10f));

            Near(new Vector3(100f, 200f, 300f), pose * new Vector3(0f, 0f, 0f));
            Near(new Vector3(30f, 20f, 10f), ToABC(pose));
            Vector3 moved = pose * new Vector3(10f, 0f, 0f);
            Near(new Vector3(10f, 0f, 0f), Matrix44.inverse(pose) * moved);
        }

        [Fact]
        public void SetRotationABCDeg_MatchesABCToMatrix_AndKeepsTranslation()
        {
            Matrix44 byProduct = new Matrix44();
            byProduct.SetTranslation(1f, 2f, 3f);
            byProduct.SetRotationABCDeg(30, 20, 10);
            Matrix44 byFormula = new Matrix44();
            byFormula.SetTranslation(1f, 2f, 3f);
            byFormula.ABCToMatrix(30f, 20f, 10f);

            NearMatrix(byFormula, byProduct);
            // Worked entry: cosA·sinB·sinC − sinA·cosC with A=30, B=20, C=10 is 0.866·0.342·0.174
            // − 0.5·0.985 ≈ −0.441, so this pins the order of the three angle rotations as well as
            // the formula.
            Assert.Equal(-0.4410f, byProduct[0, 1], Digits);
        }

        /// <summary>
        /// With B at ±90° the matrix keeps only one combination of A and C: C−A at +90 (70−40=30)
        /// and C+A at −90 (70+40=110). MatrixToABC reports A as 0 and puts that combination in C,
        /// and one decimal is enough at this singular point.
        /// </summary>
        [Theory]
        [InlineData(40f, 90f, 70f, 0f, 90f, 30f)]
        [InlineData(40f, -90f, 70f, 0f, -90f, 110f)]
        public void MatrixToABC_AtGimbalLock_PinsYawToZero(float a, float b, float c, float ea, float eb, float ec)
        {
            Matrix44 m = new Matrix44();
            m.ABCToMatrix(a, b, c);

            Vector3 abc = ToABC(m);

            Assert.Equal(ea, abc.x, 1);
            Assert.Equal(eb, abc.y, 1);
            Assert.Equal(ec, abc.z, 1);
        }

        [Fact]
        public void Product_IsRowByColumn_InTheWrittenOrder()
        {
            Matrix44 shift = new Matrix44();
            shift.SetTranslation(10f, 0f, 0f);
            Matrix44 turn = new Matrix44();
            turn.SetRotationDeg("z", 90);

            // shift * turn turns first, then shifts: (1,0,0) -> (0,1,0) -> (10,1,0).
            Near(new Vector3(10f, 1f, 0f), (shift * turn) * new Vector3(1f, 0f, 0f));
            // turn * shift shifts first, then turns: (1,0,0) -> (11,0,0) -> (0,11,0).
            Near(new Vector3(0f, 11f, 0f), (turn * shift) * new Vector3(1f, 0f, 0f));
        }

        [Fact]
        public void Inverse_TimesMatrix_IsIdentity()
        {
            Matrix44 m = new Matrix44(new Vector3(5f, -7f, 9f), new Vector3(-45f, 15f, 120f));
            m[3, 0] = 0.5f;

            NearMatrix(new Matrix44(), Matrix44.inverse(m) * m);
        }

        [Fact]
        public void Inverse_OfSingularMatrix_Throws()
        {
            Matrix44 m = new Matrix44();
            // Column 1 becomes (2,0,0), a multiple of column 0 of the identity, so the determinant
            // is 0 and inverse must throw instead of returning a matrix.
            m.SetColumnVector(1, new Vector3(2f, 0f, 0f));

            Exception e = Assert.Throws<Exception>(() => Matrix44.inverse(m));
            Assert.Equal("Inverse: Determinant is zero", e.Message);
        }

        [Fact]
        public void GetAxisAngle_FindsTheRotation_AndRotateAxisAngleAppliesIt()
        {
            Matrix44 m = new Matrix44();
            m.SetRotationDeg("x", 60);
            Vector3 axis = new Vector3();
            double angle = 0;
            m.GetAxisAngle(ref axis, ref angle);
            Assert.Equal(60.0, angle, 2);
            Near(new Vector3(1f, 0f, 0f), axis);

            // Rz(90)*Rx(180) turns 180° about the diagonal of x and y.
            Matrix44 flip = new Matrix44();
            flip.ABCToMatrix(90f, 0f, 180f);
            flip.GetAxisAngle(ref axis, ref angle);
            Assert.Equal(180.0, angle, 2);
            Near(new Vector3(0.70710678f, 0.70710678f, 0f), axis);

            // For the identity the angle is 0 and any axis would fit; GetAxisAngle must report
            // (0,0,1) in that case.
            new Matrix44().GetAxisAngle(ref axis, ref angle);
            Assert.Equal(0.0, angle, 3);
            Near(new Vector3(0f, 0f, 1f), axis);

            Matrix44 turned = new Matrix44();
            turned.SetTranslation(1f, 2f, 3f);
            turned.RotateAxisAngle(new Vector3(1f, 0f, 0f), 60);
            Matrix44 expected = new Matrix44(m);
            expected.SetTranslation(1f, 2f, 3f);
            NearMatrix(expected, turned);
        }

        [Fact]
        public void SetRotationRad_WithUnknownAxis_Throws()
        {
            // Axis names are matched as given: lowercase "x" is accepted in the rotation above,
            // while "X" must throw.
            Assert.Throws<Exception>(() => new Matrix44().SetRotationRad("X", 1.0));
        }

        [Fact]
        public void Vector3_CrossAndNormalize()
        {
            Near(new Vector3(0f, 0f, 1f), Vector3.Cross(new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f)));

            Vector3 v = new Vector3(3f, 0f, 4f);
            Vector3.Normalize(ref v);
            Near(new Vector3(0.6f, 0f, 0.8f), v);

            // A zero-length vector must come back as (0,0,0), not as a vector of NaN values.
            Vector3 zero = new Vector3();
            Vector3.Normalize(ref zero);
            Near(new Vector3(), zero);
        }

        [Fact]
        public void Vector3_RotateAxisDeg_TurnsAboutAnOffsetLine()
        {
            Vector3 p = new Vector3(2f, 1f, 5f);

            // The axis is the line through (1,1,0) and (1,1,7), parallel to z. p lies 1 along x
            // from it, and a 90° turn about +z moves that offset to 1 along y, which gives
            // (1,2,5).
            p.RotateAxisDeg(new Vector3(1f, 1f, 0f), new Vector3(1f, 1f, 7f), 90);

            Near(new Vector3(1f, 2f, 5f), p);
        }

        [Fact]
        public void CreateCoordSystem_ReplacesAParallelUp_AndReturnsUnitAxes()
        {
            Vector3 x = new Vector3(0f, 0f, 2f);
            Vector3 up = new Vector3(0.01f, 0f, 1f);
            Vector3 y = new Vector3();

            // The expected values fit this rule: x is made unit length, up is made perpendicular
            // to x and unit length, and y = up × x. Here up is nearly parallel to x and is
            // replaced by (1,0,0), so y = (1,0,0) × (0,0,1) = (0,−1,0).
            Vector3.CreateCoordSystem(ref x, ref up, ref y);

            Near(new Vector3(0f, 0f, 1f), x);
            Near(new Vector3(0f, -1f, 0f), y);
            Near(new Vector3(1f, 0f, 0f), up);

            Vector3 x2 = new Vector3(1f, 0f, 0f);
            Vector3 up2 = new Vector3(2f, 3f, 0f);
            // Not parallel: up (2,3,0) keeps only its part across x, (0,1,0), and y = (0,1,0) ×
            // (1,0,0) = (0,0,−1).
            Vector3.CreateCoordSystem(ref x2, ref up2, ref y);
            Near(new Vector3(0f, 0f, -1f), y);
            Near(new Vector3(0f, 1f, 0f), up2);

            // x along X, up parallel to it: the replacement must not be X.
            x2 = new Vector3(2f, 0f, 0f);
            up2 = new Vector3(3f, 0f, 0f);
            Vector3.CreateCoordSystem(ref x2, ref up2, ref y);
            Near(new Vector3(0f, 0f, -1f), y);
            Near(new Vector3(0f, 1f, 0f), up2);

            // Exactly parallel, where the cos rounds above 1.
            x2 = new Vector3(0f, 1f, 1f);
            up2 = new Vector3(0f, 1f, 1f);
            Vector3.CreateCoordSystem(ref x2, ref up2, ref y);
            Near(new Vector3(1f, 0f, 0f), up2);
        }
    }
}
