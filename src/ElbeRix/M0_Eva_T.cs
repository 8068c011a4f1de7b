namespace ElbeRix
{
    ///<summary>
    /// Evaluates a value of T for a progress.
    ///</summary>
    [System.Serializable]
    public abstract class M0_Eva_T<T>
    {
        public abstract T Evaluate(float progress);
    }
}
