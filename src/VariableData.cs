/*
 * Keeps a numeric stat as a base value plus keyed bonus records, optional min/max bounds, and
 * keyed overrides that replace either the value or the maximum. Each mutator changes one list or
 * field, then calls Fresh to recompute the clamped final value, then FreshRecordFinalValue to
 * snapshot that result and whether it sat at the maximum. Calls that change the maximum run
 * UpdateFinalValueOnMaxChanged between those two steps, so it still sees the snapshot taken before
 * the change. All arithmetic on T goes through dynamic, so operators bind at run time and a T
 * without them fails only when the code runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 用于不易改变数据的加成
/// </summary>
public class VariableData<T> : MOD_ES3Data where T : struct {
    public VariableData() {
    }

    public VariableData(T value) {
        Assign(value);
    }

    /// <summary>
    /// Bounds are set before any value, so the base stays at default(T), clamped into [min, max].
    /// </summary>
    public VariableData(T min, T max) {
        SetMinMax(min, max);
    }

    /// <summary>
    /// Result of the last Fresh or max update; Value returns it unless a fixed override is active.
    /// </summary>
    public T _finalValue;
    /// <summary>
    /// Value before keyed bonuses; Assign and Add(T) change it, and Fresh writes it back only when
    /// no bonus records exist.
    /// </summary>
    public T _baseValue;
    /// <summary>
    /// Final value as of the last snapshot, with _isRecordMax telling whether it equalled MaxValue
    /// at that moment.
    /// </summary>
    public T _recordFinalValue;
    /// <summary>
    /// Override set by AssignFixed; default(T) means no override.
    /// </summary>
    public T _fixedValue;
    public T _maxValue;
    public T _minValue;
    /// <summary>
    /// Override for MaxValue; default(T) means none.
    /// </summary>
    public T _maxFixedValue;
    public T _maxValueLimit;
    /// <summary>
    /// Turns on clamping in Fresh and the snapshot logic; SetMin, SetMax and SetMinMax all set it,
    /// so a bound not given keeps its current value, default(T) if never set.
    /// </summary>
    public bool _isExitMinMax;
    public bool _isRecordMax;
    public bool _isMaxLimit;
    /// <summary>
    /// Keyed bonuses added on top of the base; several records may share a key, and Remove drops
    /// them all.
    /// </summary>
    public List<RecordValue<T>> _sources = new List<RecordValue<T>>();
    /// <summary>
    /// Fixed-value records in insertion order; the last one left after a removal becomes the active
    /// override.
    /// </summary>
    public List<RecordValue<T>> _fixSources = new List<RecordValue<T>>();
    /// <summary>
    /// Keyed additions to _maxValue, summed each time MaxValue is read.
    /// </summary>
    public List<RecordValue<T>> _maxSources = new List<RecordValue<T>>();
    public List<RecordValue<T>> _maxFixSources = new List<RecordValue<T>>();

    /// <summary>
    /// 当数值发生变化时回调
    /// </summary>
    public UnityAction<VariableData<T>> OnValueChange;

    /// <summary>
    /// 最终数值
    /// </summary>
    public T Value {
        get {
            dynamic fixedValue = _fixedValue;
            // A fixed value equal to default(T) counts as no override, so Value falls back to the
            // computed result.
            if (fixedValue != default(T)) {
                return _fixedValue;
            }

            return _finalValue;
        }
    }

    public T MinValue {
        get { return _minValue; }
    }

    public T MaxValue {
        get {
            dynamic maxFixedValue = _maxFixedValue;
            if (maxFixedValue != default(T))
                return _maxFixedValue;

            // With no override, the maximum is _maxValue plus every max bonus: 100 with bonuses 20
            // and 5 gives 125, or 110 if a limit of 110 is set.
            dynamic temp_val = default(T);
            for (int i = 0; i < _maxSources.Count; i++) {
                temp_val += _maxSources[i].Value;
            }
            if (_isMaxLimit) {
                return Mathf.Min(_maxValue + temp_val, (dynamic)_maxValueLimit);
            }
            else {
                return _maxValue + temp_val;
            }
        }
    }

    public bool IsFixedValue {
        get {
            dynamic fixedValue = _fixedValue;
            // True while any fixed record remains, even one whose value is zero and is therefore
            // ignored by Value.
            if (_fixSources.Count > 0 || fixedValue != 0) {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 赋值
    /// </summary>
    /// <param name="value"></param>
    public void Assign(T value) {
        _baseValue = value;
        Fresh();
        FreshRecordFinalValue();
    }

    /// <summary>
    /// 赋值
    /// </summary>
    /// <param name="value"></param>
    public void Assign(T value, T min, T max) {
        // SetMinMax runs Fresh, so the new base is clamped to the new bounds.
        _baseValue = value;
        SetMinMax(min, max);
        FreshRecordFinalValue();
    }

    public void SetMinMax(T min, T max) {
        _minValue = min;
        _maxValue = max;
        _isExitMinMax = true;
        Fresh();
        FreshRecordFinalValue();
    }

    public void SetMin(T min) {
        _minValue = min;
        _isExitMinMax = true;
        Fresh();
        FreshRecordFinalValue();
    }

    public void SetMax(T max) {
        _maxValue = max;
        _isExitMinMax = true;
        Fresh();
        // Runs after Fresh but before FreshRecordFinalValue, so it reads the snapshot from before
        // the max changed.
        UpdateFinalValueOnMaxChanged();
        FreshRecordFinalValue();
    }

    /// <summary>
    /// 设置当前最大值限定
    /// </summary>
    /// <param name="maxLimit"></param>
    public void SetMaxLimit(T maxLimit) {
        _maxValueLimit = maxLimit;
        _isMaxLimit = true;
        Fresh();
        FreshRecordFinalValue();
    }

    public void Add(T value) {
        dynamic tempValue = default(T);
        // Moves value into a dynamic so the += on the T field binds at run time; this path adds no
        // record and raises no OnValueChange.
        tempValue += value;

        _baseValue += tempValue;
        Fresh();
        FreshRecordFinalValue();
    }

    /// <summary>
    /// Records the override and makes it active at once, without Fresh, a new snapshot or the
    /// change callback; a later call replaces the active value even if earlier records remain.
    /// </summary>
    public void AssignFixed(string key, T value) {
        if (string.IsNullOrEmpty(key)) {
            GameHelper.MyDebug("设置固定值无source key", MyDebugTag.Error);
            return;
        }

        _fixSources.Add(new RecordValue<T>() {Key = key, Value = value});
        _fixedValue = value;
    }

    /// <summary>
    /// 设置保底最大值
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void AssignMaxFixed(string key, T value) {
        if (string.IsNullOrEmpty(key)) {
            GameHelper.MyDebug("设置最大值固定值无source key", MyDebugTag.Error);
            return;
        }

        // Unlike SetMax, only Fresh re-clamps here; the at-max snapshot is not used to make the
        // value follow the new maximum.
        _maxFixSources.Add(new RecordValue<T>() {Key = key, Value = value});
        _maxFixedValue = value;
        Fresh();
        FreshRecordFinalValue();
    }

    public void Add(string key, T value) {
        if (string.IsNullOrEmpty(key)) {
            // An empty key makes the bonus permanent by folding it into the base.
            Add(value);
            return;
        }

        _sources.Add(new RecordValue<T>() {Key = key, Value = value});
        Fresh();
        FreshRecordFinalValue();
        OnValueChange?.Invoke(this);
    }

    public void Remove(string key) {
        // Matches are collected first and removed afterwards, so the list is not changed while it
        // is scanned; Fresh and the callback run even when nothing matched.
        List<RecordValue<T>> removeList = new List<RecordValue<T>>();
        for (var i = _sources.Count - 1; i >= 0; i--) {
            if (_sources[i].Key == key) {
                removeList.Add(_sources[i]);
            }
        }

        if (removeList.Count > 0) {
            for (int i = 0; i < removeList.Count; i++) {
                _sources.Remove(removeList[i]);
            }
        }

        Fresh();
        FreshRecordFinalValue();
        OnValueChange?.Invoke(this);
    }

    public void RemoveFixed(string key) {
        List<RecordValue<T>> removeList = new List<RecordValue<T>>();
        for (var i = _fixSources.Count - 1; i >= 0; i--) {
            if (_fixSources[i].Key == key) {
                removeList.Add(_fixSources[i]);
            }
        }

        if (removeList.Count > 0) {
            for (int i = 0; i < removeList.Count; i++) {
                _fixSources.Remove(removeList[i]);
            }

            if (_fixSources.Count > 0) {
                // The most recently added remaining record wins: with records A=5 then B=8,
                // removing B restores 5.
                _fixedValue = _fixSources.Last().Value;
            }
            else {
                _fixedValue = default(T);
            }
        }

        Fresh();
        FreshRecordFinalValue();
        OnValueChange?.Invoke(this);
    }


    public void RemoveMax(string key) {
        var haveRemove = false;
        var removeList = new List<RecordValue<T>>();

        for (var i = _maxSources.Count - 1; i >= 0; i--) {
            if (_maxSources[i].Key == key) {
                removeList.Add(_maxSources[i]);
            }
        }

        if (removeList.Count > 0) {
            for (int i = 0; i < removeList.Count; i++) {
                _maxSources.Remove(removeList[i]);
            }

            haveRemove = true;
        }

        Fresh();
        // Only a real removal makes the value follow the lower maximum; otherwise the snapshot is
        // just refreshed.
        if (haveRemove) {
            UpdateFinalValueOnMaxChanged();
        }

        FreshRecordFinalValue();
        OnValueChange?.Invoke(this);
    }

    public void RemoveMaxFixed(string key) {
        var haveRemove = false;

        var removeList = new List<RecordValue<T>>();
        for (var i = _maxFixSources.Count - 1; i >= 0; i--) {
            if (_maxFixSources[i].Key == key) {
                removeList.Add(_maxFixSources[i]);
            }
        }

        if (removeList.Count > 0) {
            for (int i = 0; i < removeList.Count; i++) {
                _maxFixSources.Remove(removeList[i]);
            }

            if (_maxFixSources.Count > 0) {
                // As with fixed values, the latest remaining max override becomes active, or none
                // if the list is empty.
                _maxFixedValue = _maxFixSources.Last().Value;
            }
            else {
                _maxFixedValue = default(T);
            }

            haveRemove = true;
        }

        Fresh();
        if (haveRemove) {
            UpdateFinalValueOnMaxChanged();
        }

        FreshRecordFinalValue();
        OnValueChange?.Invoke(this);
    }

    /// <summary>
    /// Looks only at the bonus list, not at fixed or max records.
    /// </summary>
    public bool HaveKey(string key) {
        if (_sources != null && _sources.Count > 0) {
            for (var i = _sources.Count - 1; i >= 0; i--) {
                if (_sources[i].Key == key) {
                    return true;
                }
            }
        }

        return false;
    }

    public void AddMonitor() { }

    public void Fresh() {
        var haveSource = _sources != null && _sources.Count > 0;

        dynamic tempVal = default(T);
        for (var i = 0; i < _sources.Count; i++) {
            tempVal += _sources[i].Value;
        }

        // With bounds and bonuses, the base is clamped to a range shifted by the bonus sum so the
        // total lands in [min, max]: base 8, bonus +5 and bounds 0..10 give a local base of 5 and
        // a total of 10, while the stored base stays 8, so removing the bonus yields 8 again.
        dynamic temp_val = _baseValue;
        if (_isExitMinMax) {
            dynamic min = _minValue;
            dynamic max = MaxValue;
            if (haveSource) {
                temp_val = Mathf.Clamp(temp_val, min - tempVal, max - tempVal);
            }
            else {
                // Without bonuses, the clamped base is stored back, so later Adds start from the
                // bounded value.
                temp_val = Mathf.Clamp(temp_val, min, max);
                _baseValue = temp_val;
            }
        }

        _finalValue = temp_val + tempVal;

        if (_isExitMinMax) {
            dynamic minValue = _minValue;
            dynamic maxValue = MaxValue;
            dynamic finalValue = _finalValue;
            _finalValue = Mathf.Clamp(finalValue, minValue, maxValue);
        }
    }

    /// <summary>
    /// Fills the snapshot only when it still holds default(T), keeping any stored one.
    /// </summary>
    public void InitRecordValue() {
        if (_isExitMinMax) {
            dynamic recordFinalValue = _recordFinalValue;
            if (recordFinalValue == default(T)) {
                _recordFinalValue = _finalValue;
            }

            dynamic maxValue = MaxValue;
            _isRecordMax = recordFinalValue == maxValue;
        }
    }

    /// <summary>
    /// Must run after each recompute so that the next max change knows whether the value was full.
    /// </summary>
    public void FreshRecordFinalValue() {
        if (_isExitMinMax) {
            _recordFinalValue = _finalValue;
            dynamic recordFinalValue = _recordFinalValue;
            dynamic maxValue = MaxValue;
            _isRecordMax = recordFinalValue == maxValue;
        }
    }

    /// <summary>
    /// 修改Max值后更新主数值
    /// </summary>
    public void UpdateFinalValueOnMaxChanged() {
        if (_isExitMinMax) {
            dynamic maxValue = MaxValue;
            dynamic oldRecordFinal = _recordFinalValue;

            // A value that was at the maximum follows it: 100 of 100 becomes 120 when the maximum
            // becomes 120.
            if (_isRecordMax) {
                _finalValue = maxValue;
                _recordFinalValue = maxValue;
            }
            else {
                // Otherwise the old value is kept but capped: 80 stays 80 under a new maximum of
                // 90 and drops to 70 under 70.
                _finalValue = Mathf.Min(maxValue, oldRecordFinal);
            }

            // The base is rewritten so that the next Fresh rebuilds this same final value instead
            // of restoring the one from before the max change.
            if (_sources.Count == 0) {
                _baseValue = _finalValue;
            }
            else {
                // With bonuses, the base is resynced to the value minus the bonuses for the same reason.
                dynamic sourceSum = default(T);
                for (var i = 0; i < _sources.Count; i++) {
                    sourceSum += _sources[i].Value;
                }
                // For example, a final value of 120 with bonuses totalling 15 leaves a base of
                // 105.
                _baseValue = (dynamic) _finalValue - sourceSum;
            }

            // Compares the snapshot, which moved to the new maximum only in the at-max branch.
            _isRecordMax = _recordFinalValue == maxValue;
        }
    }

    public void AddMax(string key, T value) {
        if (string.IsNullOrEmpty(key)) {
            GameHelper.MyDebug("设置最大值无source key", MyDebugTag.Error);
            return;
        }

        // Fresh first re-clamps with the new MaxValue; the update then lets a full value rise to
        // the new maximum.
        _maxSources.Add(new RecordValue<T>() {Key = key, Value = value});
        Fresh();
        UpdateFinalValueOnMaxChanged();
        FreshRecordFinalValue();
    }

    /// <summary>
    /// Arithmetic operators work on the effective Value of each side and return a plain T, not a
    /// new VariableData.
    /// </summary>
    public static T operator +(VariableData<T> a, VariableData<T> b) {
        dynamic newValue = default(T);
        newValue = (dynamic) a.Value + b.Value;
        return newValue;
    }

    public static T operator -(VariableData<T> a, VariableData<T> b) {
        dynamic newValue = default(T);
        newValue = (dynamic) a.Value - b.Value;
        return newValue;
    }

    public static T operator *(VariableData<T> l, VariableData<T> r) {
        dynamic newValue = default(T);
        newValue = (dynamic) l.Value * r.Value;
        return newValue;
    }

    public static T operator /(VariableData<T> l, VariableData<T> r) {
        dynamic newValue = default(T);
        newValue = (dynamic) l.Value / r.Value;
        return newValue;
    }

    /// <summary>
    /// Comparisons likewise use Value, so active fixed overrides take part.
    /// </summary>
    public static bool operator <(VariableData<T> l, VariableData<T> r) {
        dynamic leftValue = l.Value;
        dynamic rightValue = r.Value;
        if (leftValue < rightValue) {
            return true;
        }

        return false;
    }

    public static bool operator >(VariableData<T> l, VariableData<T> r) {
        dynamic leftValue = l.Value;
        dynamic rightValue = r.Value;
        if (leftValue > rightValue) {
            return true;
        }

        return false;
    }

    public static bool operator <=(VariableData<T> l, VariableData<T> r) {
        dynamic leftValue = l.Value;
        dynamic rightValue = r.Value;
        if (leftValue <= rightValue) {
            return true;
        }

        return false;
    }

    public static bool operator >=(VariableData<T> l, VariableData<T> r) {
        dynamic leftValue = l.Value;
        dynamic rightValue = r.Value;
        if (leftValue >= rightValue) {
            return true;
        }

        return false;
    }

    
    public override string ToString() {
        return Value.ToString();
    }

    /// <summary>
    /// The bonus list is compared by reference and the callback by delegate equality, so two
    /// instances with equal numbers but separate lists are not equal.
    /// </summary>
    public override bool Equals(object obj) {
        return obj is VariableData<T> data &&
               EqualityComparer<T>.Default.Equals(_finalValue, data._finalValue) &&
               EqualityComparer<T>.Default.Equals(_baseValue, data._baseValue) &&
               EqualityComparer<T>.Default.Equals(_fixedValue, data._fixedValue) &&
               EqualityComparer<T>.Default.Equals(Value, data.Value) &&
               EqualityComparer<List<RecordValue<T>>>.Default.Equals(_sources, data._sources) &&
               EqualityComparer<UnityAction<VariableData<T>>>.Default.Equals(OnValueChange, data.OnValueChange);
    }

    public override int GetHashCode() {
        // Mixes the same fields as Equals, so equal instances share a hash code; the list
        // contributes a reference-based hash.
        var hashCode = -1537553513;
        hashCode = hashCode * -1521134295 + _finalValue.GetHashCode();
        hashCode = hashCode * -1521134295 + _baseValue.GetHashCode();
        hashCode = hashCode * -1521134295 + _fixedValue.GetHashCode();
        hashCode = hashCode * -1521134295 + Value.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<List<RecordValue<T>>>.Default.GetHashCode(_sources);
        hashCode = hashCode * -1521134295 + EqualityComparer<UnityAction<VariableData<T>>>.Default.GetHashCode(OnValueChange);
        return hashCode;
    }
}
