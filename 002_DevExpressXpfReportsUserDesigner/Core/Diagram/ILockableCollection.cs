namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>A collection that can show only its first items while an edit is undone or redone.</summary>
    public interface ILockableCollection {
        void Lock(int lockedCount);
        void Unlock();
    }
}
