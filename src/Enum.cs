namespace ObveVik
{
    /// <summary>
    /// Each value is a distinct bit, so several can be tested together with a mask; without
    /// [Flags], ToString will not list combined names.
    /// </summary>
    enum HD_STATUS : int
    {
        HD_STATUS_FREE = 0x00000001,     /*!< The hard drive can be used. */
        HD_STATUS_ASSIGNED = 0x00000002,	/*!< The hard drive has been assigned into a logical drive. */
        HD_STATUS_SPARE = 0x00000004,	/*!< The hard drive is a global spare hard drive. */
        HD_STATUS_OFFLINE = 0x00000008,	/*!< The hard drive is offline. */
        HD_STATUS_SMARTCHECKING = 0x00000010,/*!< The hard drive is being sent S.M.A.R.T. commands. */
        HD_STATUS_MP = 0x00000020,	/*!< The hard drive is on the multi-path. */
        HD_STATUS_DEDICATED_SPARE = 0x00000040,	/*!< The hard drive is a dedicated spare hard drive. */
        HD_STATUS_FOREIGN = 0x00000080 /*!< the hard drive is a physical device whose configurations are recorded by some other controller */
    };

    /// <summary>
    /// Values are not sequential and zero is RAID 0, so a default-initialized mode reads as RAID 0
    /// rather than unset. Most codes echo the level in hex, as 0x50 is RAID 50.
    /// </summary>
    enum LD_MODE : int
    {
        LD_MODE_FREE = 0x66,       /*!<  Cannot configure logical drive. The hard drive maybe removed. */
        LD_MODE_RAID0 = 0x0,           /*!<  RAID 0 mode.*/
        LD_MODE_RAID1 = 0x1,           /*!<  RAID 1 mode.*/
        LD_MODE_RAID5 = 0x5,           /*!<  RAID 5 mode. */
        LD_MODE_RAID6 = 0x6,           /*!<  RAID 6 mode. */
        LD_MODE_JBOD = 0x0F,          /*!<  JBOD. */
            LD_MODE_RAID10 = 0x10,          /*!<  RAID 10 mode. */
        LD_MODE_RAID1E = 0x11,          /*!<  RAID 1E(even levels) mode. */
        LD_MODE_RAID50 = 0x50,          /*!<  RAID 50 mode. */
        LD_MODE_RAID60 = 0x60,          /*!<  RAID 60 mode. */
        LD_MODE_RAID_CROSS = 0x0A,
        LD_MODE_RAID_HDD_MIRROR = 0x0B,
        LD_MODE_RAID_HDD_MIRROR_HYBRID = 0x0C,
        LD_MODE_UNKNOWN = 0xFF    /*!<  Unknown. */
    };

    /// <summary>
    /// Zero is FUNCTIONAL, so a default-initialized status reads as functional. Codes run 0x00 to
    /// 0x0E, with 0xFF for invalid.
    /// </summary>
    enum LD_STATUS : int
    {
        LD_STATUS_FUNCTIONAL = 0x00,     /*!< The logical drive status is functional.*/
        LD_STATUS_DEGRADE = 0x01,        /*!<The logical drive is degraded mode by missing, offline or broken physical drives.*/
        LD_STATUS_DELETED = 0x02,        /*!<The logical drive is deleted on the controller, this status will show if configs had been changed.*/
        LD_STATUS_MISSING = 0x03,        /*!<The logical drive lost its physical drive.*/
        LD_STATUS_OFFLINE = 0x04,        /*!<The logical drive is off-line.*/
        LD_STATUS_PARTIALLYOPTIMAL = 0x05,/*!<The logical drive is in partially-optimized condition.*/
        LD_STATUS_FOREIGN = 0x06,        /*!<The configurations of the logical drive are recorded in the hard drive, but the hard drive does not exist in any configuration. */
        LD_STATUS_IMPORTABLE = 0x07,     /*!<The controller can import the logical drive.*/
        LD_STATUS_NOT_IMPORTABLE = 0x08, /*!<The controller can't import the logical drive.*/
        LD_STATUS_MIGRATION = 0x09,      /*!<The logical drive is doing configuration migration operation.*/
        LD_STATUS_REBUILDING = 0x0A,     /*!<The logical drive is doing re-synchronization operation.*/
        LD_STATUS_CONFLICTED = 0x0B,     /*!<The logical drive is in conflicted status.*/
        LD_STATUS_DEGRADE_PLUGIN = 0x0C, /*!<The logical drive is plugged-in any hard drive.*/
        LD_STATUS_HYPER_UNINIT = 0x0D,   /*!<The configurations of the hybrid isn't initialized.*/
        LD_STATUS_HYPER_USING_TABLE = 0x0E, /*!<The configurations of the hybrid are specified by itself table instead of hard drive array table.*/
        LD_STATUS_INVALID = 0xff         /*!< Invalid status */
    };

}
