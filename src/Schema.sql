-- The plugin's database: stations (Data), groups, and which stations are in which group.
-- Browse reads Id, Frequency, Center and Shift as Int64, so integer columns are never NULL.
CREATE TABLE IF NOT EXISTS Data (
    Id INTEGER PRIMARY KEY,
    Locked INTEGER NOT NULL DEFAULT 0,
    Flagged INTEGER NOT NULL DEFAULT 0,
    Frequency INTEGER NOT NULL DEFAULT 0,
    Center INTEGER NOT NULL DEFAULT 0,
    Description TEXT NOT NULL DEFAULT '',
    Mode TEXT NOT NULL DEFAULT '',
    Protocol TEXT NOT NULL DEFAULT '',
    [Call Sign] TEXT NOT NULL DEFAULT '',
    Service TEXT NOT NULL DEFAULT '',
    [Shift Enabled] INTEGER NOT NULL DEFAULT 0,
    Shift INTEGER NOT NULL DEFAULT 0,
    [Filter Type] TEXT NOT NULL DEFAULT '',
    [Filter Bandwidth] INTEGER NOT NULL DEFAULT 0,
    [Filter Order] INTEGER NOT NULL DEFAULT 0,
    [Squelch Enabled] INTEGER NOT NULL DEFAULT 0,
    Squelch INTEGER NOT NULL DEFAULT 0,
    [CW Shift] INTEGER NOT NULL DEFAULT 0,
    Notes TEXT NOT NULL DEFAULT '',
    Date TEXT NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS Groups (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS GroupFreq (
    GroupId INTEGER NOT NULL,
    FreqId INTEGER NOT NULL
);
