"""Makes a small experiments folder with one recording of each format that RawData reads.

Run with Debian's python3, which has h5py:  /usr/bin/python3 tests/make_recordings.py <dir>

Layout (experiments folder / experiment / one recording folder / phase folder / file):
  <dir>/MCS_exp/recording_1/phase_1/mcs_recording.h5
    /Data/Recording_0/AnalogStream/Stream_0/
      ChannelData            int32 [60, 100000]: 10 s at 10 kHz, row r = InfoChannel row r
                             (first dataset of RawData's walk: the names sort ChannelData,
                             ChannelDataTimeStamps, InfoChannel)
      ChannelDataTimeStamps  int64 [1, 3]: [first timestamp, first sample, last sample]
      InfoChannel            packed compound, fields in InfoChannelRow's order, strings variable length;
                             Label "12".."87" (8 x 8 grid less its corners) in numeric order, so
                             row = MCS_LABELS.index(label) ("23" is row 8, "54" row 33, "78"
                             row 53); Exponent -12, ConversionFactor 59605:
                             1 count = 59605e-12 V = 0.059605 uV.
    Each channel: DC offset MCS_DC_COUNTS counts, noise sd MCS_NOISE_UV uV (channel "78":
    MCS_NOISY_UV), plus the spikes of MCS_SPIKES.
  <dir>/MCS_grid_exp/recording_1/phase_1/mcs_grid_recording.h5
    As MCS_exp, but 64 channels of noise only, 1 s at GRID_FS (20 kHz), labelled as the full
    8 x 8 grid "11".."88", and in Stream_0 also SamplingRate (double, 20000.0) and StreamInfo
    (int32 0), which follows it in the walk; /Data/Recording_0/EventStream is an empty group.
  <dir>/APS_exp/recording_1/phase_1/aps_recording.brw   (HDF5; "brw" in the name makes it APS)
    /3BData/Raw              uint16, flat: 2 s at 2 kHz, all 4096 electrodes interleaved sample
                             by sample: Raw[sample * 4096 + index]
    /3BRecInfo/3BRecVars/    scalars SamplingRate 2000.0, MaxVolt 4125.0, MinVolt -4125.0,
                             SignalInversion 1.0 (double), BitDepth 12 (uint16);
                             uV = MinVolt + counts * 8250 / 4096, so 2048 counts is 0 uV.
    Electrode "row,col" (both from 1) is index (row - 1) * 64 + (col - 1), as RawData turns the
    text box entry into a channel, and its spike file is Ch_<index + 1>: "14,3" -> 834 -> Ch_835.
    Each electrode: noise sd APS_NOISE_UV uV, plus the spikes of APS_SPIKES.

Spikes: at each listed sample the negative peak (-SPIKE_UV uV) of a short biphasic shape (SHAPE_*)
that starts at that peak, so PTSD, which looks ahead from earlier samples, also stamps it there. All spikes are far
inside the recording and at least 150 ms apart. Each lies whole inside one bin of the default SDDT
detection (4 ms bins counted from the start of each block read: 40 samples for MCS, read as one
block; 8 samples for APS, read in blocks of 1999 samples when reading_blocks_length is 1 s), so
the default detection finds each one once, stamped at its peak sample + 1.
Noise is uniform (seeded, so the files are always equal): its range stays below 3.5 sd, so a 6 sd
threshold never fires on noise alone.
"""
import os
import sys

import h5py
import numpy as np

# Spikes: electrode -> samples of the negative peaks.
MCS_SPIKES = {
    "23": [4020, 12500, 21020, 30260, 41020, 50500, 59740, 70020, 81500, 93020],
    "54": [25020, 55020, 85020],
}
APS_SPIKES = {
    "14,3": [252, 604, 1100, 1604, 2299, 2899, 3499],
    "40,2": [804, 3003],
}
SPIKE_UV = 150.0
SHAPE_10K = (0, [-1.0, -0.5, 0.1, 0.3, 0.25, 0.1])   # (offset of first value, values)
SHAPE_2K = (0, [-1.0, 0.3, 0.2])

MCS_FS, MCS_SECONDS = 10000, 10
MCS_NOISE_UV, MCS_NOISY_LABEL, MCS_NOISY_UV = 5.0, "78", 250.0
MCS_DC_COUNTS = 500
MCS_EXPONENT, MCS_FACTOR = -12, 59605
MCS_UV_PER_COUNT = MCS_FACTOR * 10.0 ** (MCS_EXPONENT + 6)
MCS_LABELS = [str(c * 10 + r) for c in range(1, 9) for r in range(1, 9)
              if (c, r) not in ((1, 1), (1, 8), (8, 1), (8, 8))]

GRID_FS, GRID_SECONDS = 20000, 1
GRID_LABELS = [str(c * 10 + r) for c in range(1, 9) for r in range(1, 9)]

APS_FS, APS_SECONDS, APS_CHANNELS = 2000, 2, 4096
APS_MIN_UV, APS_MAX_UV, APS_BITS = -4125.0, 4125.0, 12
APS_UV_PER_COUNT = (APS_MAX_UV - APS_MIN_UV) / 2 ** APS_BITS
APS_NOISE_UV = 8.0


def aps_index(electrode):
    row, col = (int(x) for x in electrode.split(","))
    return (row - 1) * 64 + (col - 1)


def uniform_noise(rng, sd, shape):
    return rng.uniform(-sd * 3 ** 0.5, sd * 3 ** 0.5, shape)


def add_spikes(trace, samples, shape):
    first, values = shape
    for s in samples:
        trace[s + first:s + first + len(values)] += SPIKE_UV * np.array(values)


def make_mcs(path, rng):
    n = MCS_FS * MCS_SECONDS
    uv = uniform_noise(rng, MCS_NOISE_UV, (len(MCS_LABELS), n))
    uv[MCS_LABELS.index(MCS_NOISY_LABEL)] *= MCS_NOISY_UV / MCS_NOISE_UV
    for label, samples in MCS_SPIKES.items():
        add_spikes(uv[MCS_LABELS.index(label)], samples, SHAPE_10K)
    counts = (np.round(uv / MCS_UV_PER_COUNT) + MCS_DC_COUNTS).astype(np.int32)

    with h5py.File(path, "w") as f:
        mcs_stream(f, counts, MCS_LABELS, MCS_FS)


def make_grid(path, rng):
    n = GRID_FS * GRID_SECONDS
    uv = uniform_noise(rng, MCS_NOISE_UV, (len(GRID_LABELS), n))
    counts = (np.round(uv / MCS_UV_PER_COUNT) + MCS_DC_COUNTS).astype(np.int32)

    with h5py.File(path, "w") as f:
        stream = mcs_stream(f, counts, GRID_LABELS, GRID_FS)
        stream.create_dataset("SamplingRate", data=np.float64(GRID_FS))
        stream.create_dataset("StreamInfo", data=np.int32(0))
        f.create_group("Data/Recording_0/EventStream")


def mcs_stream(f, counts, labels, fs):
    stream = f.create_group("Data/Recording_0/AnalogStream/Stream_0")
    stream.create_dataset("ChannelData", data=counts)
    stream.create_dataset("ChannelDataTimeStamps", data=np.array([[0, 0, counts.shape[1] - 1]], dtype=np.int64))
    stream.create_dataset("InfoChannel", data=mcs_info(labels, fs))
    return stream


def mcs_info(labels, fs):
    text = h5py.string_dtype("ascii")
    info_type = np.dtype([
        ("ChannelID", "<i4"), ("RowIndex", "<i4"), ("GroupID", "<i4"), ("ElectrodeGroup", "<i4"),
        ("Label", text), ("RawDataType", text), ("Unit", text), ("Exponent", "<i4"),
        ("ADZero", "<i4"), ("Tick", "<i8"), ("ConversionFactor", "<i8"), ("ADCBits", "<i4"),
        ("HighPassFilterType", text), ("HighPassFilterCutOffFrequency", text),
        ("HighPassFilterOrder", "<i4"), ("LowPassFilterType", text),
        ("LowPassFilterCutOffFrequency", text), ("LowPassFilterOrder", "<i4")])
    return np.array([(i, i, 0, 0, label.encode(), b"Int", b"V", MCS_EXPONENT, 0,
                     1000000 // fs, MCS_FACTOR, 24, b"", b"-1", -1, b"", b"-1", -1)
                    for i, label in enumerate(labels)], dtype=info_type)


def make_aps(path, rng):
    n = APS_FS * APS_SECONDS
    uv = uniform_noise(rng, APS_NOISE_UV, (n, APS_CHANNELS)).astype(np.float32)
    for electrode, samples in APS_SPIKES.items():
        add_spikes(uv[:, aps_index(electrode)], samples, SHAPE_2K)
    counts = np.round((uv - APS_MIN_UV) / APS_UV_PER_COUNT).astype(np.uint16)

    with h5py.File(path, "w") as f:
        f.create_dataset("3BData/Raw", data=counts.reshape(-1))
        rec_vars = f.create_group("3BRecInfo/3BRecVars")
        rec_vars.create_dataset("SamplingRate", data=np.float64(APS_FS))
        rec_vars.create_dataset("MaxVolt", data=np.float64(APS_MAX_UV))
        rec_vars.create_dataset("MinVolt", data=np.float64(APS_MIN_UV))
        rec_vars.create_dataset("SignalInversion", data=np.float64(1.0))
        rec_vars.create_dataset("BitDepth", data=np.uint16(APS_BITS))


def main():
    if len(sys.argv) != 2:
        sys.exit("usage: make_recordings.py <dir>")
    rng = np.random.default_rng(3)
    for exp, name, make in (("MCS_exp", "mcs_recording.h5", make_mcs),
                            ("APS_exp", "aps_recording.brw", make_aps),
                            ("MCS_grid_exp", "mcs_grid_recording.h5", make_grid)):
        folder = os.path.join(sys.argv[1], exp, "recording_1", "phase_1")
        os.makedirs(folder, exist_ok=True)
        make(os.path.join(folder, name), rng)
        print(os.path.join(folder, name))


if __name__ == "__main__":
    main()
